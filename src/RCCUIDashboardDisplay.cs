/*
 * Copies RPM, KMH and Gear from the RCCDashboardInputs on the same object into three labels every
 * frame, formatted as whole numbers.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RCCDashboardInputs))]
public class RCCUIDashboardDisplay : MonoBehaviour
{
    RCCDashboardInputs inputs;

    public Text RPMLabel;
    public Text KMHLabel;
    public Text GearLabel;

    void Start()
    {
        inputs = GetComponent<RCCDashboardInputs>();
    }

    void Update()
    {
        RPMLabel.text = inputs.RPM.ToString("0");
        KMHLabel.text = inputs.KMH.ToString("0");
        // Gear is shown one higher, so 0 displays as 1, and any negative gear displays as R.
        GearLabel.text = inputs.Gear >= 0 ? (inputs.Gear + 1).ToString("0") : "R";
    }
}
