/*
 * Groups references to the truck dashboard: toggle buttons, horn button, direction pad, gauge
 * needles and text labels, with no logic of its own.
 */
using UnityEngine;
using CnControls;
using UnityEngine.UI;

public class TruckUi : MonoBehaviour 
{
	public TwoStateButton twoFlashButton;
	public TwoStateButton leftFlashButton;
	public TwoStateButton rightFlashButton;
	public TwoStateButton wiperButton;
	public TwoStateButton carLightButton;
	public Button trumpetButton;
	public TwoStateButton engineButton;

	public DpadAxis carRunDir;

	public Transform speedArrow;
	public Transform rpmArrow;
	public Transform waterArrow;

	public Text speedText;
	public Text dirText;
}
