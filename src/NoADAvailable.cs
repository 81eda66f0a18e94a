/*
 * On click, shows a message asking the player to check their internet connection, passing this
 * object to InfoWindowsCtrl.
 */
using UnityEngine;

public class NoADAvailable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void OnClick()
    {
        InfoWindowsCtrl.AddInfo(this.gameObject, "Please check your internet connection!");
    }
}
