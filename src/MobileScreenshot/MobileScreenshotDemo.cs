using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace MobileScreenshot
{
	/// <summary>
	/// @MobileScreenshot MobileScreenshotDemo.cs
	/// @Version 5.0 , for Round Board UGUI
	/// @Function 截图相关DEMO，讲解主要接口的使用方法
	/// </summary>
	public class MobileScreenshotDemo : MonoBehaviour {
		public List<Camera> cameraList = new List<Camera>();

		public Button screenshotSingleCameraButton;
		public Button screenshotCameraListButton;
		public Button screenshotUIButton;
		public Text timeText;
    	
		// Use this for initialization
		void Start () {
		}
    	
		// Update is called once per frame
		void Update () {
			if (timeText != null)
				timeText.text = DateTime.Now.ToLongTimeString() + "  " + DateTime.Now.Millisecond.ToString("D3");

			//backKeyPressed event
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
    	
		//UI截图 -> ALL
		public void GetScreenshot() {
			MobileScreenshotManager.Instance().GetScreenshot(screenshotUIButton, null);
		}

		//Camrea截图 -> Single
		public void GetScreenshotWithSingleCamera(int index) {
			MobileScreenshotManager.Instance().GetScreenshot(cameraList[index], screenshotSingleCameraButton);
		}

		//Camrea截图 -> List
		public void GetScreenshotWithCameraList() {
			MobileScreenshotManager.Instance().GetScreenshot(cameraList, screenshotCameraListButton);
		}

		public void ClearAllScreenshots() {
			MobileScreenshotManager.Instance().ClearAllScreenshots();
		}
	}
}
