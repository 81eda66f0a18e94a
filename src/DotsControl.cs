using UnityEngine;
using UnityEngine.UI;
public class DotsControl : MonoBehaviour {
    public PageSelect pageSelect;
    public int oldIndex;
    public Sprite lightDotSprite;
    public Sprite darkDotSprite;
    public Image[] dots;
	// Use this for initialization
	void Start () {
        InitDots(pageSelect.nowPage);
	}
	
	// Update is called once per frame
	void Update () {
		// Polls the page every frame and relights only on a change.
		if (oldIndex != pageSelect.nowPage)
        {
            FreshLightDots(pageSelect.nowPage);
        }
	}

    /// <summary>
    /// Pages wrap onto the dots by modulo, e.g. page 5 with 4 dots lights dot 1. Only the
    /// previously lit dot is darkened.
    /// </summary>
    public void FreshLightDots (int targetIndex)
    {
        //reset old dots to dark
        dots[oldIndex % dots.Length].sprite = darkDotSprite;
        //fresh current dots to light image
        dots[targetIndex % dots.Length].sprite = lightDotSprite;
        oldIndex = targetIndex;
    }

    public void InitDots(int targetIndex)
    {
        //reset other dots to  dark
        for (int x = 0; x < dots.Length; x++)
        {
            // There is no wrap here: an index outside the array leaves every dot dark.
            if (x != targetIndex)
            {
                dots[x].sprite = darkDotSprite;
            }
            else{
                dots[x].sprite = lightDotSprite;
            }
            // Appends the index on every call, so repeated calls stack suffixes.
            dots[x].name +=" "+x;
        }
        oldIndex = targetIndex;
    }
}
