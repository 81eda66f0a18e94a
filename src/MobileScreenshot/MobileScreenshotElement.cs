/*
 * Holds one image slot that shows a ScreenshotData in the browser or the preview. Load reloads
 * only when the data object or its sprite has changed. ReLoad asks the data for a sprite through
 * the manager, or clears the slot to emptyColor. Position and ShowedFlag let the scroll view lay
 * out slots along x and test which slot is centred.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MobileScreenshot
{
	/// <summary>
	/// @MobileScreenshot MobileScreenshotElement.cs
	/// @Version 5.0 , for Round Board UGUI
	/// @Function 截图功能相关的层级Element
	/// </summary>
	public class MobileScreenshotElement : MonoBehaviour {
		public Image image;
		public MobileScreenshotScrollView scrollView;
		public MobileScreenshotManager manager;
		
		//表示图片不存在时的空位代替Color
		public Color emptyColor = Color.grey;
    	
		//用以提高运算性能的变量
		Vector3 positionVector;
    	
		public float Width {
			get {
				return image.rectTransform.rect.size.x;
			}
		}
    	
		/// <summary>
		/// Reads and writes only the local x, so y and z stay unchanged.
		/// </summary>
		public float Position {
			get {
				positionVector = this.transform.localPosition;
				return positionVector.x;
			}
			set {
				positionVector = this.transform.localPosition;
				positionVector.x = value;
				this.transform.localPosition = positionVector;
			}
		}
    	
		//当前窗口显示的截图是否为此Element
		public bool ShowedFlag() {
			// Counts as shown within half a width of showPosition. For example, with width 400, an
			// offset of 150 returns true and 250 returns false.
			if(Mathf.Abs(image.rectTransform.position.x - scrollView.showPosition.position.x) <= Width / 2f) 
				return true;
			
			return false;
		}
    	
		//--------------------

		public ScreenshotData data;
    	
		//Reset のデフォルト値保存用
		public void Reset()
		{
			image = gameObject.GetComponent<Image>();
		}
		
		public void Load(ScreenshotData targetData) {
			if(manager == null)
				manager = MobileScreenshotManager.Instance();
			
			// A reload happens for new data, or for the same data whose sprite differs from the
			// one displayed.
			if(this.data != targetData || (targetData != null && this.image.sprite != targetData.sprite)) {
				this.data = targetData;
				ReLoad();
			}
		}
		
		[ContextMenu("ReLoad")]
		public void ReLoad() {
			if (ScreenshotData.IsNullOrEmpty(this.data)) {
				Clear();
			}
			else {
				image.sprite = data.Load(manager);
				image.color = Color.white;
			}
		}

        public void Clear() {
			image.sprite = null;
			image.color = emptyColor;
		}
	}
}
