/*
 * Shows one day's cell in a daily coin reward row. Awake creates the audio source and sets the
 * coin label. ShowAnimate marks the cell as today, and one second later PlayGetCoins adds the
 * coins to the user's money, swaps the images and plays the sound. SetToHasGet shows a day already
 * collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : MonoBehaviour
{
	public string hideMoneyStrInfo = string.Empty;
	public Text day;
	public GameObject todayimage;
	public Image image;
	public Text money;
	public Image hasImage;
	public int coins;
	public bool hideMoney;
	public AudioClip sound;
	AudioSource getCoinsAudio;

	void Awake()
	{
		// The AudioSource is created here, so sound must be assigned in the Inspector before Awake
		// runs; PlaySound relies on this source.
		getCoinsAudio = this.gameObject.AddComponent<AudioSource>();
		getCoinsAudio.clip = sound;
		getCoinsAudio.loop = false;
		getCoinsAudio.playOnAwake = false;
		money.text = "+" + coins;
		// For example, coins = 50 shows "+50" unless hideMoney swaps in hideMoneyStrInfo.
		if (hideMoney)
		{
			money.text = hideMoneyStrInfo;
		}
		todayimage.SetActive(false);
	}

	public void ShowAnimate() 
	{
		todayimage.SetActive(true);
		day.text = "TODAY";
		day.color = new Color(1.0f, 0.286f, 0.286f);
		// Invoke finds the method by its name string, so renaming PlayGetCoins breaks the
		// one-second delayed reward without any error.
		Invoke ("PlayGetCoins", 1f);
	}

	void PlayGetCoins()
	{
		UITween[] uitweens = GetComponentsInChildren<UITween> ();
		foreach (var ui in uitweens) {
			ui.Show ();
		}

		// The label returns to "+coins" here even when hideMoney hid it in Awake.
		money.text = "+" + coins;
		// Every call adds the coins again, so ShowAnimate should run once per collected day.
		Main.Sington ().GetUserData ().money += coins;
		image.enabled = false;
		hasImage.enabled = true;
		PlaySound ();
	}

	public void SetToHasGet() 
	{
		money.text = string.Empty;
		image.enabled = false;
		hasImage.enabled = true;
	}

	public void SetToNoGet()
	{
	}

	public void PlaySound()
	{
		getCoinsAudio.Play();
	}
}
