/*
 * Asks ZallalinSDK to restore earlier purchases on pointer release. Start deactivates the object
 * whenever hideButtonOnAndroid is set, with no platform test in this code.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestorePurchaseButton : MonoBehaviour, IPointerUpHandler
{
    public bool hideButtonOnAndroid = true;

    public void Start()
    {
        if (hideButtonOnAndroid)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        ZallalinSDK.Instance().RestoreTransactions();
    }
}
