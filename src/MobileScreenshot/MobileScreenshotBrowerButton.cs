/*
 * A button that opens the screenshot browser and shows a badge with the screenshot count. The
 * count lives in the static elementCount and is copied to PlayerPrefs, so it survives restarts.
 * The static methods change the count and refresh the registered instance's label and dot. That
 * instance registers itself in Start, so Instance() returns null until then.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MobileScreenshot
{
    /// <summary>
    /// /// @MobileScreenshot MobileScreenshotBrowerButton.cs
    /// @Version 5.0 , for Round Board UGUI
    /// @Function 默认场景跳转按钮
    /// </summary>
    public class MobileScreenshotBrowerButton : MonoBehaviour {
	    public Transform dotFlag;
	    public Text targetElementCountText;
	    /// <summary>
	    /// Shared by all instances. Start reloads it from PlayerPrefs.
	    /// </summary>
	    public static int elementCount = 0;
    	
	    public RectTransform rootTransform;

	    public void Reset() {
		    rootTransform = gameObject.GetComponent<RectTransform>();
	    }
    	
	    static MobileScreenshotBrowerButton _instance = null;
	    public static MobileScreenshotBrowerButton Instance() {
		    return _instance;
	    }
    	
	    // Use this for initialization
	    void Start () {
		    MobileScreenshotBrowerButton._instance = this;
		    if (rootTransform == null) {
			    rootTransform = this.gameObject.GetComponent<RectTransform>();
		    }

		    // The click listener is added in code, so it is added once per Start.
		    transform.gameObject.GetComponent<Button>().onClick.AddListener(ShowScreenshotBrowser);
			elementCount = GetElementCount();
			// true skips the animation, so the dot starts at its final scale.
			FreshElementCount(true);
	    }

		public static void AddElementCount(int count = 1) {
			FreshElementCount(elementCount + count);
		}

		public static void ClearElementCount() {
			FreshElementCount(0);
		}

        /// <summary>
        /// Negative results are clamped to 0. For example, a count of 1 plus -3 gives -2, which is
        /// stored as 0. The value is saved and then refreshed with animation if an instance exists.
        /// </summary>
        public static void FreshElementCount(int count) {
			elementCount = count;
			if(elementCount < 0)
				elementCount = 0;
			SetElementCount(elementCount);
			
			if(MobileScreenshotBrowerButton.Instance() != null) {
				MobileScreenshotBrowerButton.Instance().FreshElementCount(false);
			}
		}

        /// <summary>
        /// With a positive count, a dot not at full size grows to 1 using OutBack over 0.5 s. A dot
        /// already at full size pulses to 1.2 and back as two 0.2 s yoyo loops. A zero count
        /// shrinks the dot to nothing.
        /// </summary>
        void FreshElementCount(bool withoutTween = false) {
			if(targetElementCountText != null) {
				targetElementCountText.text = elementCount.ToString();
			}
			
			if (dotFlag != null) {
				if (elementCount > 0) {
					
					if(withoutTween) {
						dotFlag.localScale = Vector3.one;
					}
					else {
						if (dotFlag.localScale != Vector3.one) {
							dotFlag.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
						}
						else {
							dotFlag.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).SetLoops(2, LoopType.Yoyo).SetUpdate(true);
						}
					}
				}
				else {
					if(withoutTween) {
						dotFlag.localScale = Vector3.zero;
					}
					else {
						dotFlag.DOScale(Vector3.zero, 0.2f).SetUpdate(true);
					}
				}
			}
		}

        public void ShowScreenshotBrowser() {
			MobileScreenshotManager.Instance().Show(0);	
		}
		
		public void ShowScreenshotBrowserWithIndex() {
			// Opens the browser at an index equal to the current badge count.
			MobileScreenshotManager.Instance().Show(MobileScreenshotBrowerButton.elementCount);
		}

        public static int GetElementCount() {
			return PlayerPrefs.GetInt("MobileScreenshotBrowerButton_ElementCount", 0);
		}

        public static void SetElementCount(int count) {
			PlayerPrefs.SetInt("MobileScreenshotBrowerButton_ElementCount", count);
		}
    }
}
