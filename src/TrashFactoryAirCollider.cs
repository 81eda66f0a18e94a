/*
 * Enables or disables every collider in its array in response to two notifications registered with
 * NotificationCenter at start.
 */
using UnityEngine;

public class TrashFactoryAirCollider : MonoBehaviour {

    public Collider[] trashFactoryAirColliers;
	// Use this for initialization
	void Start () {
        // The registered names are spelled exactly as the handler methods below, including
        // ShowCollier.
        NotificationCenter.DefaultCenter.AddObserver(this,"HideCollider" );
        NotificationCenter.DefaultCenter.AddObserver(this,"ShowCollier");
    }
	// Update is called once per frame
	void Update () {
		
	}

    public void HideCollider(NotificationCenter.Notification note)
    {
        ToggleCollider(false);
    }

    /// <summary>
    /// Sets each listed collider's enabled flag to the given value.
    /// </summary>
    void ToggleCollider (bool enable)
    {
        for(int x = 0 ; x <trashFactoryAirColliers.Length ; x++)
        {
            trashFactoryAirColliers[x].enabled = enable;
        }
    }

    public void ShowCollier(NotificationCenter.Notification note)
    {
        ToggleCollider(true);
    }
}
