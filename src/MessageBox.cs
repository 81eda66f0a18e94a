/*
 * Shows one shared prompt box that any screen can use. The static entry points get the box from a
 * cache, from the scene, or from a Resources prefab, and then call Show. Show picks which buttons
 * to display and stores a callback for each one. A click hides the box first and then runs the
 * stored callback for the button that was clicked. The callbacks stay in fields until the next
 * Show replaces them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// @MobileScreenshot MessageBox.cs
/// @Version 5.0 , for Round Board UGUI
/// @Function 信息提示框，最重要的跨界面提示功能
/// 
/// 示例: MessageBox.ShowYesNoDialog("Do you want to have a test!", "Yes", onyes, "no", onno);
/// </summary>
public class MessageBox : MonoBehaviour {
	[SerializeField]
	private Button okButton;
	[SerializeField]
	private Text okButtonText;
	private Action okAction;


	[SerializeField]
	private Button yesButton;
	[SerializeField]
	private Text yesButtonText;
	private Action yesAction;

	[SerializeField]
	private Button noButton;
	[SerializeField]
	private Text noButtonText;
	private Action noAction;


	[SerializeField]
	private Button cancelButton;
	private Action cancelAction;

	[SerializeField]
	private Text messageText;


	static MessageBox _instance = null;
	/// <summary>
	/// The lookup order is the cached reference, then a scene search, then a prefab loaded from
	/// Resources under the type's name, "MessageBox". A box found or created this way is reused by
	/// every later call.
	/// </summary>
	public static MessageBox Instance()
	{
		if(_instance == null) {
			_instance = FindObjectOfType<MessageBox>();
		}
		if(_instance == null)
		{
			_instance = Instantiate(Resources.Load<MessageBox>(typeof(MessageBox).ToString()));
		}
		return _instance;
	}

	/// <summary>
	/// The empty "no" label sends Show into its single-button branch, so only the OK button
	/// appears.
	/// </summary>
	public static void ShowTip(string message, string ok = "OK", Action okCallBackAction = null) {
		Instance().Show (message, ok, okCallBackAction, string.Empty, null, null);
	}

	public static void ShowYesNoDialog(string message, string yes, Action yesCallBackAction, string no, Action noCallBackAction) {
		Instance().Show (message, yes, yesCallBackAction, no, noCallBackAction, null);
	}

	/// <summary>
	/// A non-null cancel callback is what makes the cancel button visible. The two-button dialog
	/// passes null, so it hides that button.
	/// </summary>
	public static void ShowOptions(string message, string option1, Action option1CallBackAction, string option2, Action option2CallBackAction, Action cancelCallBackAction) {
		Instance().Show (message, option1, option1CallBackAction, option2, option2CallBackAction, cancelCallBackAction);
	}

	/// <summary>
	/// The mode is chosen by the "no" label. For example, ShowTip("x", "OK", cb) passes "" as the
	/// label, so only OK is shown, with the text "OK" and okAction = cb. A non-empty label shows
	/// Yes/No instead.
	/// </summary>
	void Show(string message, string yes, Action yesCallBackAction, string no, Action noCallBackAction, Action closeCallBackAction) {
		messageText.text = message;
		if (closeCallBackAction != null) {
			cancelButton.gameObject.SetActive (true);
			cancelAction = closeCallBackAction;
		} else {
			cancelButton.gameObject.SetActive (false);
			cancelAction = null;
		}

		if(string.IsNullOrEmpty(no))
		{
			noButton.gameObject.SetActive(false);
			noAction = null;
			yesButton.gameObject.SetActive (false);
			yesAction = null;
			okButton.gameObject.SetActive (true);
			okButtonText.text = yes;
			okAction = yesCallBackAction;
		}
		else
		{
			noButton.gameObject.SetActive(true);
			noButtonText.text = no;
			noAction = noCallBackAction;
			yesButton.gameObject.SetActive (true);
			yesButtonText.text = yes;
			yesAction = yesCallBackAction;
			okButton.gameObject.SetActive (false);
			okAction = null;
		}
		// The object is activated last, so the text and buttons are already set when it becomes
		// visible.
		gameObject.SetActive (true);
	}

	/// <summary>
	/// The box closes before any callback runs. A callback that opens another prompt therefore
	/// reactivates the same shared instance and does not hide it again. The clicked button is
	/// matched by reference against each serialized button.
	/// </summary>
	public void OnButtonClick(Button evt) {
		CloseMessageBox ();
		InvokeAction (evt, okButton, okAction);
		InvokeAction (evt, yesButton, yesAction);
		InvokeAction (evt, noButton, noAction);
		InvokeAction (evt, cancelButton, cancelAction);
	}

	/// <summary>
	/// This runs targetAction only when evt is the same object as targetButton, and a null action
	/// is skipped. OnButtonClick ignores the returned value.
	/// </summary>
	bool InvokeAction(Button evt, Button targetButton, Action targetAction) {
		if (evt == targetButton) {
			if (targetAction != null)
				targetAction ();
			return true;
		}
		return true;
	}

	public void CloseMessageBox() {
		gameObject.SetActive (false);
	}
}
