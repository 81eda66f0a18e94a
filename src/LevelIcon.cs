/*
 * Draws one level button on the select screen. SetLock hides the number and stars behind the lock
 * image. SetUnLock shows the level number and lights starCount stars, and OnClick starts the level
 * only when unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour
{
    public Text levelText;
    public ImageNumberFont levelNumberText;
    public Image lockimage;
    public Image[] stars;
    public Image star;

    public Sprite lightStar;
    public Sprite darkStar;

    public int level;

    public int starCount;

    public bool islock;

    void Start()
    {

    }

    void Update()
    {

    }

    [ContextMenu("SetLock")]
    public void SetLock()
    {
        islock = true;
        lockimage.enabled = true;
        star.gameObject.SetActive(false);
        levelText.enabled = false;
        // When an ImageNumberFont is set it replaces levelText, which stays hidden.
        if (levelNumberText != null)
        {
            levelNumberText.SetText(string.Empty);
            levelText.enabled = false;
        }

        foreach (var item in stars)
        {
            item.enabled = false;
        }

    }

    [ContextMenu("SetUnLock")]
    public void SetUnLock()
    {
        islock = false;
        lockimage.enabled = false;
        star.gameObject.SetActive(true);
        levelText.enabled = true;
        levelText.text = string.Empty + level;
        if (levelNumberText != null)
        {
            levelNumberText.SetText(levelText.text);
            levelText.enabled = false;
        }
        // Slots below starCount are lit and the rest dark, or hidden without a dark sprite: 3
        // slots with starCount 2 give lit, lit, dark.
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < starCount)
            {
                stars[i].sprite = lightStar;
                stars[i].enabled = true;
            }
            else
            {
                if (darkStar != null)
                {
                    stars[i].sprite = darkStar;
                    stars[i].enabled = true;
                }
                else
                {
                    stars[i].enabled = false;
                }
            }
        }
    }

    [ContextMenu("OnClick")]
    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        if (!islock)
        {
            // Stores the level in user data before loading it.
            Main.Sington().GetUserData().nowlevel = level;

            Loading.LoadGameLevel();
        }
    }
}
