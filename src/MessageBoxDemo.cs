/*
 * Shows the three MessageBox styles: tip, yes/no and options with cancel. Each callback opens a
 * follow-up tip through ShowMessage.
 */
using UnityEngine;

public class MessageBoxDemo : MonoBehaviour {
	public MessageBoxDemo()
	{
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowOkTip() {
		MessageBox.ShowTip ("this is a tip!", "Get it", () => {
			ShowMessage ("You click Ok");
		});
	}

	public void ShowYesNo() {
		MessageBox.ShowYesNoDialog ("Do you want to have a test!", "Yes", () => {
			ShowMessage ("You click Yes");
		}, "No", () => {
			ShowMessage ("You click No");
		});
	}

	public void ShowOption() {
		// Passing a third callback makes the cancel button visible. Cancelling runs the "give up"
		// tip.
		MessageBox.ShowOptions ("Which one would you choose?", "Die", () => {
			ShowMessage("You choose Die");
		}, "Live", () => {
			ShowMessage("You choose Live");
		}, () => {
			ShowMessage("You just give up!");
		});
	}

	public void ShowMessage(string text) {
		// This runs after the previous box has closed, so it reuses the same instance.
		MessageBox.ShowTip (text, "Get it");
	}
}
