/*
 * Keeps only the newest instance alive. On Awake each instance bumps a static counter, appends it
 * to its name, destroys the game object of any different registered instance and then takes the
 * static slot.
 */
using UnityEngine;

public class KeepGoogleAnalyticsSingle : MonoBehaviour
{
    public static KeepGoogleAnalyticsSingle KeepGoogleAnalyticsSingleInstance = null;
    public KeepGoogleAnalyticsSingle nowInstance;
    public static int count = 0;
    [ContextMenu("CheckGoogleAnalyticsSingle")]
    void CheckGoogleAnalyticsSingle()
    {
        count++;
        name += "_"+count;
        Debug.Log(typeof(KeepGoogleAnalyticsSingle).ToString() + " -> " + Time.time);
        if (KeepGoogleAnalyticsSingleInstance != null && KeepGoogleAnalyticsSingleInstance != this)
        {
            KeepGoogleAnalyticsSingleInstance.gameObject.name += "_Destroyed";
            Destroy(KeepGoogleAnalyticsSingleInstance.gameObject);
        }
        KeepGoogleAnalyticsSingleInstance = this;
    }



    void Awake()
    {
        CheckGoogleAnalyticsSingle();
        Debug.Log(typeof(KeepGoogleAnalyticsSingle).ToString() + " -> On Awake");

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the static slot into a public field every frame so the current holder shows in
        // the Inspector.
        nowInstance = KeepGoogleAnalyticsSingleInstance;
    }
}
