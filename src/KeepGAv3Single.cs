/*
 * Keeps one registered instance: each Awake renames its object with a shared running count and
 * destroys the previously registered instance's whole GameObject, so the newest one wins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KeepGAv3Single : MonoBehaviour {
    public GoogleAnalyticsV3 gav3;
    public KeepGAv3Single nowInstance;
    public static int count;

    public static KeepGAv3Single KeepGAv3SingleInstance = null;
    [ContextMenu("CheckGAv3Single")]
    void CheckGAv3Single() {
        count++;
        this.name = this.name + "_" + count;
        Debug.Log("CheckGAv3Single" + Time.time);
        // The inequality with this lets a repeat call from the context menu skip destroying its
        // own object.
        if (KeepGAv3SingleInstance != null && KeepGAv3SingleInstance != this) {
            KeepGAv3SingleInstance.gameObject.name = KeepGAv3SingleInstance.gameObject.name + "_Destroyed";
            Destroy(KeepGAv3SingleInstance.gameObject);
        }
        KeepGAv3SingleInstance = this;
    }

    void Awake() {
        CheckGAv3Single();
        Debug.Log("On Awake");
    }

    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Copies the static into a serialized field so the current winner shows in the Inspector.
        nowInstance = KeepGAv3SingleInstance;
    }
}
