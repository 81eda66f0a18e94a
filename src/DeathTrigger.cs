/*
 * Posts a TriggerDeathHole notification when a collider on the named layer enters this trigger.
 */
using UnityEngine;
public class DeathTrigger : MonoBehaviour {

    public string triggerLayerName = "PlayerCar";
    private void OnTriggerEnter(Collider other)
    {
        // Unity still sends trigger messages to disabled components, so this check is what makes
        // disabling the component silence it.
        if (enabled)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer(triggerLayerName))
            {
                NotificationCenter.DefaultCenter.PostNotification(this, "TriggerDeathHole");
            }
        }
    }
}
