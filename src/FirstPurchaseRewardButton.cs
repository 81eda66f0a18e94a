/*
 * Shows this object only after the player has played at least requireLevelCount levels and made no
 * purchase. The first time it is shown on the device, it fires firstShowAction. The check runs
 * half a second after Start through a DOTween delayed call, and CheckAllButtonState reruns it on
 * every active instance.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ZenmerexGames.Rateme;

public class FirstPurchaseRewardButton : MonoBehaviour
{
    /// <summary>
    /// With the default of 3, the button can appear once PlayedLevelCount() returns 3 or more.
    /// </summary>
    public int requireLevelCount = 3;


    public UnityEvent firstShowAction = new UnityEvent();
    

    void Start()
    {
        DG.Tweening.DOVirtual.DelayedCall(0.5f, () => { CheckButtonState(); });
    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("CheckButtonState")]
    public bool CheckButtonState()
    {
        bool available = false;

        if (RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
        {
            available = false;
        }
        else
        {
            available = true;
        }

        if(available)
        {
            if (ZallalinSDK.Instance().TotalPurchaseCount() != 0)
            {
                available = false;
            }
        }

        Debug.Log(GetType().ToString() + " --> Check State : " + available);

        // A deactivated button is not returned by FindObjectsOfType, so CheckAllButtonState cannot
        // bring it back.
        gameObject.SetActive(available);

        if(available)
        {
            CheckFirstShowAction();
        }

        return available;
    }

    public void CheckFirstShowAction()
    {
        // One PlayerPrefs flag is shared by all instances. Only the first instance shown on the
        // device fires its action, and later ones never do.
        if (PlayerPrefs.GetInt("FirstPurchaseReward", 0) == 0)
        {
            if (firstShowAction != null)
                firstShowAction.Invoke();

            PlayerPrefs.SetInt("FirstPurchaseReward", 1);
        }

    }

    public static void CheckAllButtonState()
    {
        var firstPurchaseButtons = FindObjectsOfType<FirstPurchaseRewardButton>();

        for (int i = 0; i < firstPurchaseButtons.Length; i++)
        {
            firstPurchaseButtons[i].CheckButtonState();
        }
    }
}
