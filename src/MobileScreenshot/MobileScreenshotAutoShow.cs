/*
 * Shows the preview panel after a screenshot is taken. ShowWithCheck loads the data into
 * showElement and activates the panel. While the panel is active, Update can hold
 * TimeManager.scale at zero, and in autoHide mode it counts down and then starts the save
 * animation. The save animation moves the image toward the browser button. When it finishes,
 * EndAnimation raises that button's count, calls Hide(true) and resets the transform. Hide(true)
 * restores the time scale and unlocks the manager's screenshot process.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MobileScreenshot
{
	/// <summary>
	/// @MobileScreenshot MobileScreenshotAutoShow.cs
	/// @Version 5.0 , for Round Board UGUI
	/// @Function 截图完成时的默认表现界面
	/// </summary>
	public class MobileScreenshotAutoShow : MonoBehaviour
	{
		/// <summary>
		/// Seconds left before the auto hide. It counts down on unscaled time in Update.
		/// </summary>
		public float intervalLeft;
		public MobileScreenshotElement showElement;
		public CanvasGroup canvasGroup;
		public bool autoHide = false;

        public MobileScreenshotBrowerButton browerButton;

		public RectTransform animationRoot;
		public RectTransform animationHidePosition;
		public RectTransform animationSavePosition;
		public RectTransform animationSaveInitPosition;

		public Vector3 initLocalPosition;
		

		public GameObject[] buttons;
		public Image bgMask;

		public Color initBgMaskColor;

		public bool enableAutoShow = true;

		//自动显示时的停留时间
		public float autoHideShowDuration = 2f;

		//自动隐藏的动画时间
		public float hideTweenDuration = 0.5f;

		//延迟出现，规避一些截图过程中的特殊情况
		public float delayShow = -1f;

		//显示时时间流逝是否停止
		public bool setTimeScale = true;


		//截图缩小的最大比例
		public float maxAnimationLocalScale = 0.25f;

		//时间、旋转时间、时间
		public Vector3 saveAnimationDurationVector = new Vector3(0.4f, 0.25f, 0.75f);
		//初始倾角, 终止倾角1, 终止倾角2
		public Vector3 saveAnimationRotationValueVector = new Vector3(20f, -45f, -405f);
		public Ease saveMoveTweenType = Ease.Linear;

		//--------------------------------------------------------------

		//Reset のデフォルト値保存用
		public void Reset()
		{
			gameObject.name = MobileScreenshotManager.GetShortTypeName<MobileScreenshotAutoShow>();
		}

		// Use this for initialization
		void Start ()
		{
			// Saves the rest position and the mask colour so EndAnimation can restore them after
			// the tweens have changed them.
			initLocalPosition = animationRoot.localPosition;
			initBgMaskColor = bgMask.color;
			
			if(autoHide)
			{
				initLocalPosition = Vector3.zero;
				animationRoot.localPosition = initLocalPosition;
			}
		}


		// Update is called once per frame
		void Update ()
		{
			// This is written every frame while the panel is active, which keeps TimeManager time
			// frozen. Hide(true) sets it back to 1.
			if(setTimeScale) {
                TimeManager.scale = 0f;
			}

			if (autoHide) {				
				// First phase: count down. When the value crosses zero, Hide() starts the save
				// animation, because autoHide is true here.
				if (intervalLeft > 0) {
					intervalLeft -= Time.unscaledDeltaTime;
					if (intervalLeft <= 0) {
						Hide ();
					}
				}
				else {
					if (canvasGroup.alpha > 0) {
						// The frame delta is clamped to 0.02. With hideTweenDuration 0.5, each
						// frame removes at most 2 × 0.02 = 0.04 alpha, so a full fade takes at
						// least 25 frames.
						canvasGroup.alpha -= 1f / hideTweenDuration * Mathf.Clamp(Time.unscaledDeltaTime, 0f, 0.02f);
					}
					else {
						Hide (true);
					}
				}
			}
		}

	    /// <summary>
	    /// Returns true only when auto show is enabled and the data is non-empty. The browser
	    /// button is looked up here because it sets its own Instance in its Start.
	    /// </summary>
	    public bool ShowWithCheck(ScreenshotData data)
		{
			var shown = false;
            if (browerButton == null) {
                browerButton = MobileScreenshotBrowerButton.Instance();
		    }

            if (enableAutoShow && !ScreenshotData.IsNullOrEmpty(data)) {
				if (delayShow > 0) {
					// Only the activation is delayed. Alpha, content and the countdown below are
					// set at once.
					DOVirtual.DelayedCall(delayShow, () => {
						gameObject.SetActive(true);
					});
                }
				else {
					gameObject.SetActive(true);
				}
                
			    canvasGroup.alpha = 1f;
				showElement.Load(data);
				
				intervalLeft = autoHideShowDuration;

			    shown = true;

                if (autoHide) {
                    // In autoHide mode the preview stays longer, for example 2 s becomes 4 s, and
                    // its buttons are hidden.
                    intervalLeft *= 2;

					//Buttons 非表示
                    for(var i = 0; i < buttons.Length; i++)
						buttons[i].gameObject.SetActive(false);
                }
			}

		    return shown;
		}

		/// <summary>
		/// withoutTween tears the panel down at once. Otherwise autoHide starts the save animation,
		/// and in other cases intervalLeft is set to -1.
		/// </summary>
		public void Hide(bool withoutTween = false) {
			if(withoutTween) {
				canvasGroup.alpha = 0;
				gameObject.SetActive(false);
				if(setTimeScale) {
					TimeManager.scale = 1f;
				}
				MobileScreenshotManager.Instance().UnlockScreenshotProcess();
			}
			else if (this.autoHide) {
				BeginSaveAnimation(); 
			}
			else {
				intervalLeft = -1;
			}
		}

		public void DiscardCurrentScreenshot() {
			// The file is deleted before the panel slides out. BeginHideAnimation then ends with
			// saveFlag false, so the browser count is not raised.
			System.IO.File.Delete(showElement.data.path);
			BeginHideAnimation();
		}

		public void SaveCurrentScreenshot() {
			BeginSaveAnimation();
		}

		//截图动画效果
		public void BeginSaveAnimation() {
			// The target is the browser button when it is active, otherwise animationSavePosition,
			// otherwise the world origin. For example, a 100×100 button (diagonal ≈141.4) and a
			// 1080×1920 root (≈2202.9) give 0.064 × 2 ≈ 0.128, which the clamp keeps within 0.01
			// to 0.25.
			var animationTargetScale = maxAnimationLocalScale;
			var animationTargetPosition = Vector3.zero;

			if(browerButton != null && browerButton.gameObject.activeInHierarchy)
			{
				var targetSize = browerButton.rootTransform.rect.size;
				var currentSize = this.animationRoot.rect.size;

				animationTargetScale = targetSize.magnitude / currentSize.magnitude * 2;
				animationTargetPosition = browerButton.rootTransform.position;
				animationTargetScale = Mathf.Clamp(animationTargetScale, 0.01f, maxAnimationLocalScale);
			}
			else if(animationSavePosition != null)
			{
				animationTargetPosition = animationSavePosition.position;
			}

			//缩小
			this.animationRoot.DOScale(animationTargetScale, saveAnimationDurationVector.x).SetUpdate(true);
			//旋转
			this.animationRoot.DORotate(Vector3.forward * saveAnimationRotationValueVector.x, saveAnimationDurationVector.x, RotateMode.LocalAxisAdd).SetUpdate(true);
			//移动
			this.animationRoot.DOMove(this.animationSaveInitPosition.position, saveAnimationDurationVector.x, false).SetUpdate(true);


			// Phase two starts 0.2 s after phase one ends, at 0.6 s with the defaults. Phase one
			// lasts x seconds and scales, tilts by 20° and moves to animationSaveInitPosition.
			var timeDelay = saveAnimationDurationVector.x + 0.2f;
			//缩小
			this.animationRoot.DOMove(animationTargetPosition, saveAnimationDurationVector.z).SetDelay(timeDelay).SetUpdate(true).SetEase(saveMoveTweenType);
			// Over z seconds the root moves to the target and shrinks to one eighth of the target
			// scale.
			this.animationRoot.DOScale(animationTargetScale / 8, saveAnimationDurationVector.z).SetDelay(timeDelay).SetUpdate(true).SetEase(saveMoveTweenType);

			//旋转
			this.animationRoot.DORotate(Vector3.forward * saveAnimationRotationValueVector.y, saveAnimationDurationVector.y, RotateMode.LocalAxisAdd).SetDelay(timeDelay).SetUpdate(true).SetEase(saveMoveTweenType);
			// The spin is split into two parts. First −45° over y = 0.25 s, then −405° over z − y
			// = 0.5 s, starting at 0.85 s. This last part finishes at 1.35 s and calls
			// EndAnimation(true).
			this.animationRoot.DORotate(Vector3.forward * saveAnimationRotationValueVector.z, saveAnimationDurationVector.z - saveAnimationDurationVector.y, RotateMode.LocalAxisAdd).SetDelay(timeDelay + saveAnimationDurationVector.y).OnComplete(()=> {
				EndAnimation(true);
			}).SetUpdate(true).SetEase(saveMoveTweenType);

			//背景
			HideBgAndButtons();
		}

		void HideBgAndButtons()
		{
			// The mask fades over a quarter of autoHideShowDuration, 0.5 s by default.
			// EndAnimation restores its colour and the buttons.
			this.bgMask.DOFade (0f, autoHideShowDuration / 4f).SetUpdate (true);
			//Buttons 非表示
			for (var i = 0; i < buttons.Length; i++) {
				if (buttons [i] != null) {
					buttons [i].gameObject.SetActive (false);
				}
			}
		}

		/// <summary>
		/// Slides to the hide position over half of autoHideShowDuration and then runs EndAnimation
		/// with the given flag.
		/// </summary>
		public void BeginHideAnimation(bool saveFlag = false) {
			//结束动画
			this.animationRoot.DOMove(animationHidePosition.position, autoHideShowDuration / 2).OnComplete(()=> {
				EndAnimation(saveFlag);
			}).SetUpdate(true);

			HideBgAndButtons ();
		}

		//存储完成后的动画处理
		public void EndAnimation(bool addElementFlag) {
			Debug.Log("EndShowAnimation");
			// Raises the browser badge only for a save, not for a discard.
			if(addElementFlag)
				MobileScreenshotBrowerButton.AddElementCount(1);
			
			Hide(true);
			//Buttons 表示
			for (var i = 0; i < buttons.Length; i++) {
				if (buttons [i] != null) {
					buttons [i].gameObject.SetActive (true);
				}
			}

			//init values
			this.bgMask.color = initBgMaskColor;
			// Resets the root to its rest pose so the next ShowWithCheck starts from the original
			// layout.
			animationRoot.localPosition = initLocalPosition;
			animationRoot.localScale = Vector3.one;
			animationRoot.localRotation = Quaternion.identity;
		}
	}
}
