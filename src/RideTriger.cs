using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 乘坐触发类
/// </summary>
public class RideTriger : MonoBehaviour
{
    public GameObject car;

    public bool havePeople;
    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update ()
	{
		if (havePeople && Input.GetKeyDown(KeyCode.V))
		{
			// V rides and C leaves, only at the trigger someone is inside (the rider stays inside
			// while riding, as hiding a collider sends no exit). The method name is passed as a
			// string, so renaming DoRide or DoUnRide breaks the fade callback.
			FadeEffect.DoFade(1,gameObject,"DoRide");
            MasterAudio.PlaySound("Ride");
        }
		if (havePeople && Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1, gameObject, "DoUnRide");
            MasterAudio.PlaySound("Ride");
        }
    }
    
    void DoUnRide()
    {
        Hashtable ht = new Hashtable();
        // Both notifications carry this trigger under the "RideCar" key.
        ht.Add("RideCar", this);

        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", ht);
    }

    void DoRide()
    {
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = true;
        }
        Hashtable ht=new Hashtable();
        ht.Add("RideCar",this);
        NotificationCenter.DefaultCenter.PostNotification(this,"RideCar",ht);
    }

    void OnTriggerEnter(Collider other)
    {
        // Any collider sets the flag, and one leaving clears it even if another is still inside.
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
