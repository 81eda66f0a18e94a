/*
 * Holds RPM, KMH and Gear as public fields that RCCUIDashboardDisplay reads into its labels.
 */
using UnityEngine;

public class RCCDashboardInputs : MonoBehaviour
{

    public float RPM;
    public float KMH;
    public float Gear;

}
