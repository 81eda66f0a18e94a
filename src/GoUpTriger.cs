using UnityEngine;
using System.Collections;

public class GoUpTriger : RideTriger
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // V starts a ride and C ends one, only at the trigger someone is inside (the rider stays
        // inside while riding, as hiding a collider sends no exit). Both fade over 1 second and
        // pass a method name of this object to DoFade.
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1f, gameObject, "DoRide", 0f);
            MasterAudio.PlaySound("Ride");
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1f, gameObject, "DoUnRide", 0f);
            MasterAudio.PlaySound("Ride");
        }
    }

    void DoUnRide()
    {
        Hashtable missionInfo = new Hashtable();
        missionInfo.Add("RideCar", this);
        // Vehicle input is switched off before UnRideCar is posted. Both messages carry this
        // trigger under "RideCar".
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", missionInfo);

    }

    void DoRide()
    {
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = true;
        }

        Hashtable missionInfo = new Hashtable();
        missionInfo.Add("RideCar", this);

        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", missionInfo);
    }


    void OnTriggerEnter(Collider other)
    {
        // Any collider sets the flag. Any exit clears it, even while another collider is still
        // inside.
        havePeople = true;

    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
