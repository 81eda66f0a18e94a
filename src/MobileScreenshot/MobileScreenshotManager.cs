/*
 * Captures screenshots in two ways: it renders a list of cameras into a temporary render texture,
 * or it reads the finished frame at the end of a frame. It can scale each shot and stamp a logo on
 * it, writes it as JPG or PNG into a folder named after the product, and wraps the result in
 * ScreenshotData. Instance() finds the manager in the scene or creates it from a Resources prefab,
 * and Init hides the gallery and auto-show UI once. A lock flag blocks overlapping captures. Show
 * rescans the folder, matches the cached dataList to the files on disk and hands that list to the
 * scroll view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine.UI;
using System;

namespace MobileScreenshot
{
    /// <summary>
    /// One saved screenshot: its file path plus a texture and sprite that are created only when
    /// needed. Equality is by path string only, so two instances with the same path compare equal
    /// with == even when their textures differ.
    /// </summary>
    [Serializable]
    public class ScreenshotData
    {
        public Texture2D tex;
        public Sprite sprite;
        public string path;

        /// <summary>
        /// Returns the text after the last separator, using "/" if the path contains one and "\\"
        /// otherwise. For example, "shots/x.jpg" gives "x.jpg"; a path with no separator is
        /// returned whole. Needs a non-null path.
        /// </summary>
        public string shotFileName
        {
            get
            {
                int samllIndex = path.LastIndexOf(MobileScreenshotManager.FolderSeparatedStr(path));
                if (samllIndex != -1)
                {
                    return path.Substring(samllIndex + 1);
                }
                return path;
            }
        }

        public ScreenshotData()
        {

        }

        public ScreenshotData(string filePath)
        {
            path = filePath;
        }

        /// <summary>
        /// Shared instance with a null path. IsNullOrEmpty reports it as empty, and the scroll view
        /// returns it when it has no data.
        /// </summary>
        public static ScreenshotData Empty = new ScreenshotData();

        /// <summary>
        /// Reuses the cached sprite while it still wraps the current texture. Otherwise it loads
        /// the texture from the file once, keeps it in tex, and builds a centre-pivoted sprite over
        /// the whole texture. Returns null when the path is unset or the file no longer exists.
        /// After Dispose, both Unity objects compare equal to null, so the next call reloads from
        /// disk.
        /// </summary>
        public Sprite Load(MobileScreenshotManager manager)
        {
            if (sprite != null && sprite.texture == tex)
            {
                return sprite;
            }
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return null;
            }
            if (tex == null)
            {
                tex = LoadTextureByIO(path, manager.screenshotTargetSize);
            }
            if (tex != null)
            {
                sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), (Vector2.one * 0.5f));
            }
            return sprite;
        }
        /// <summary>
        /// Reads the whole file into memory, then calls LoadImage. LoadImage resizes the texture to
        /// the decoded image, so the size argument only sets the first allocation.
        /// </summary>
        private static Texture2D LoadTextureByIO(string path, Vector2 size)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            fs.Seek(0, SeekOrigin.Begin);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, (int)fs.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            Texture2D texture = TextureUtility.CreateTexture((int)size.x, (int)size.y, TextureFormat.RGB24, false);
            texture.LoadImage(buffer);
            return texture;
        }

        /// <summary>
        /// Destroys the sprite and texture but keeps the path, so Load can rebuild them later from
        /// the file.
        /// </summary>
        public void Dispose()
        {
            if (sprite != null)
            {
                GameObject.Destroy(sprite);
            }
            if (tex != null)
            {
                GameObject.Destroy(tex);
            }
        }

        /// <summary>
        /// Both operators go through object.Equals(a, b), which handles null on either side before
        /// calling the overridden Equals, so comparing with null never recurses into them.
        /// </summary>
        public static bool operator !=(ScreenshotData a, ScreenshotData b)
        {
            return !object.Equals(a, b);
        }

        public static bool operator ==(ScreenshotData a, ScreenshotData b)
        {
            return object.Equals(a, b);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            ScreenshotData o = (ScreenshotData)obj;
            // string.Compare treats two null strings as equal, so two entries with unset paths
            // count as equal.
            if (string.Compare(path, o.path) == 0)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// True for null or for an entry with no path, such as the result TextureToFile returns
        /// when saving failed.
        /// </summary>
        public static bool IsNullOrEmpty(ScreenshotData data)
        {
            if (data == null || string.IsNullOrEmpty(data.path))
            {
                return true;
            }
            return false;
        }
    }

    public class MobileScreenshotManager : MonoBehaviour
    {
        /// <summary>
        /// Cached singleton, filled lazily by Instance().
        /// </summary>
        static MobileScreenshotManager _instance;

        public MobileScreenshotAutoShow screenshotAutoShow;

        public Texture2D screenshotLogo;
        public float screenshotLogoAlpha = 1;
        public TextAnchor screenshotLogotAnchor = TextAnchor.LowerRight;

        public MobileScreenshotScrollView scrollViewCanvas;

        public bool addLogo = true;

        public bool limitScreenshotSize = true;

        /// <summary>
        /// the size limit with limitScreenshotSize check
        /// </summary>
        public Vector2 screenshotTargetSize = new Vector2(1920, 1080);

        /// <summary>
        /// File paths from the last Show, newest first.
        /// </summary>
        public List<string> screenshotFilePathList = new List<string>();

        /// <summary>
        /// Cached entries kept in the same order as screenshotFilePathList. The scroll view
        /// receives this same list object, so disposals made there affect these entries.
        /// </summary>
        public List<ScreenshotData> dataList = new List<ScreenshotData>();

        /// <summary>
        /// Result of the most recent capture, whether synchronous or from the coroutine.
        /// </summary>
        [SerializeField]
        ScreenshotData currnetScreenshotData = new ScreenshotData();

        /// <summary>
        /// Set while a capture is running. Both GetScreenshot overloads return early while it is
        /// set.
        /// </summary>
        bool inProcess = false;

        /// <summary>
        /// "jpg" or an empty value gives JPG files; any other value gives PNG.
        /// </summary>
        public string pictureFormat = "jpg";

        /// <summary>
        /// The nine characters stripped from the product name before it is used as a folder name.
        /// </summary>
        private static List<string> invalidCharList = new List<string>() { 
            "\\","/",":","*","?","\"","|","<",">"
        };

        /// <summary>
        /// Looks in the scene first. Only when none is found does it instantiate the
        /// "MobileScreenshotManager" prefab from Resources and call Init. Awake also calls Init,
        /// and initFlag turns the second call into a no-op.
        /// </summary>
        public static MobileScreenshotManager Instance()
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MobileScreenshotManager>();
            }
            if (_instance == null)
            {
                _instance = ((GameObject)Instantiate(Resources.Load("MobileScreenshotManager"))).GetComponent<MobileScreenshotManager>();
                _instance.Init();
            }
            return _instance;
        }

        /// <summary>
        /// Runs once per instance, guarded by initFlag. screenshotTargetSize is replaced here, so
        /// the inspector value is only a starting point.
        /// </summary>
        public void Init()
        {
            if (!initFlag)
            {
                scrollViewCanvas.gameObject.SetActive(false);
                screenshotAutoShow.gameObject.SetActive(false);
                screenshotTargetSize = TextureUtility.GetFitScreenshotSize(screenshotTargetSize);
                initFlag = true;
            }
        }

        // Use this for initialization

        public void Awake()
        {
            Init();
        }

        /// <summary>
        /// Unity calls this when the component is added or reset. It renames the GameObject to the
        /// short type name, "MobileScreenshotManager".
        /// </summary>
        public void Reset()
        {
            this.gameObject.name = GetShortTypeName<MobileScreenshotManager>();
        }

        /// <summary>
        /// Rebuilds dataList only when its count differs from the files found, so a file swapped
        /// for another at the same count is not detected. The first pass disposes and removes
        /// entries whose file is gone, and i-- makes up for the shifted list. The second pass
        /// inserts missing paths in place. For example, files [C,B,A] and cache [B,A]: at i=0, C
        /// differs from B, so C is inserted, giving [C,B,A].
        /// </summary>
        public void Show(int index = 0)
        {
            MobileScreenshotBrowerButton.ClearElementCount();

            screenshotFilePathList = LoadScreenshotPaths();
            if (screenshotFilePathList.Count != dataList.Count)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (!screenshotFilePathList.Contains(dataList[i].path))
                    {
                        dataList[i].Dispose();
                        dataList.RemoveAt(i);
                        i--;
                    }
                }
                for (int i = 0; i < screenshotFilePathList.Count; i++)
                {
                    if (i >= dataList.Count || screenshotFilePathList[i] != dataList[i].path)
                    {
                        dataList.Insert(i, new ScreenshotData(screenshotFilePathList[i]));
                    }
                }
            }

            scrollViewCanvas.Load(dataList, index);
            scrollViewCanvas.gameObject.SetActive(true);
        }

        /// <summary>
        /// When ShowWithCheck returns false, the lock is released right away; otherwise it stays
        /// held.
        /// </summary>
        void CheckAutoShowScreenshotElement(ScreenshotData data)
        {
            if (!screenshotAutoShow.ShowWithCheck(data))
            {
                UnlockScreenshotProcess();
            }
        }

        public Button screenshotButton;
        /// <summary>
        /// Replaces any previously stored button, even with null, and disables the new one so it
        /// cannot start another capture.
        /// </summary>
        public void LockScreenshotProcess(Button evt = null)
        {
            screenshotButton = evt;
            if (screenshotButton != null)
            {
                screenshotButton.enabled = false;
            }
            inProcess = true;
        }
        public void UnlockScreenshotProcess()
        {
            if (screenshotButton != null)
            {
                screenshotButton.enabled = true;
            }
            inProcess = false;
        }

        /// <summary>
        /// Linear scan using ScreenshotData ==, so a match means the same path rather than the same
        /// object.
        /// </summary>
        public bool CheckPreloadScreenshotFlag(List<MobileScreenshotElement> preloadList, ScreenshotData data)
        {
            bool preloaded = false;
            for (int i = 0; i < preloadList.Count; i++)
            {
                if (preloadList[i].data == data)
                {
                    preloaded = true;
                    break;
                }
            }
            return preloaded;
        }

        /// <summary>
        /// Restores TimeManager.scale to 1 only when the scroll view is set to control time scale.
        /// </summary>
        public void Hide()
        {
            scrollViewCanvas.gameObject.SetActive(false);
            if (scrollViewCanvas.setTimeScale)
            {
                TimeManager.scale = 1f;
            }
        }

        /// <summary>
        /// Builds the name from local time: a four-digit year, then two digits each for month, day,
        /// hour, minute and second, then three digits of milliseconds, all run together. The
        /// newest-first sort in LoadScreenshotPaths relies on these fixed widths. Two captures in
        /// the same millisecond get the same name, and the second write overwrites the first.
        /// </summary>
        static string GetFullFileName(string formatStr = "")
        {
            DateTime now = System.DateTime.Now;
            string shotFolder = GetScreenshotFolder();
            string format = "png";
            if (string.IsNullOrEmpty(formatStr) || formatStr == "jpg")
            {
                format = "jpg";
            }
            if (!format.StartsWith("."))
            {
                format = "." + format;
            }
            shotFolder += string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6:D3}{7}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond, format);
            return shotFolder;
        }

        /// <summary>
        /// On Android, persistentDataPath is cut before its first "Android", so files land in
        /// Pictures/Screenshots under the storage root. For example, "/x/Android/data/app/files"
        /// becomes "/x/Pictures/Screenshots". It then adds a trailing separator, the cleaned
        /// product name and another separator.
        /// </summary>
        static string GetScreenshotFolder()
        {
            string prefix = Application.persistentDataPath;
            if (Application.platform == RuntimePlatform.Android)
            {
                int androidIndex = prefix.IndexOf("Android");
                prefix = androidIndex != -1 ? prefix.Substring(0, androidIndex) : prefix + FolderSeparatedStr(prefix);
                prefix += "Pictures" + FolderSeparatedStr(prefix) + "Screenshots";
            }

            if (!prefix.EndsWith(FolderSeparatedStr(prefix)))
            {
                prefix += FolderSeparatedStr(prefix);
            }

            return prefix + RemoveInvlidFileNameChar(Application.productName) + FolderSeparatedStr(prefix);
        }

        /// <summary>
        /// Removes every character in invalidCharList. The result may be empty, which leaves the
        /// folder directly under the prefix.
        /// </summary>
        public static string RemoveInvlidFileNameChar(string filename)
        {
            for (int i = 0; i < invalidCharList.Count; i++)
            {
                filename = filename.Replace(invalidCharList[i], string.Empty);
            }
            return filename;
        }

        /// <summary>
        /// Wraps one camera in a list. A null camera returns null without taking the lock.
        /// </summary>
        public ScreenshotData GetScreenshot(Camera targetCamera, Button evt = null)
        {
            if (targetCamera == null)
            {
                return null;
            }
            List<Camera> cameraList = new List<Camera>();
            cameraList.Add(targetCamera);
            return GetScreenshot(cameraList, evt);
        }

        /// <summary>
        /// Gets the screenshot.
        /// 依次将Camera渲染至截图中并返回图片路径
        /// </summary>
        /// <returns>The screenshot.</returns>
        public ScreenshotData GetScreenshot(List<Camera> targetCameraList, Button evt = null)
        {
            if (inProcess)
            {
                return null;
            }
            LockScreenshotProcess(evt);
            currnetScreenshotData = CaptureCameraScreenshot(targetCameraList, GetFullFileName(pictureFormat));
            CheckAutoShowScreenshotElement(currnetScreenshotData);

            if (screenshotAutoShow.enableAutoShow)
            {
                if (screenshotAutoShow.setTimeScale)
                {
                    TimeManager.scale = 0f;
                }
            }

            return currnetScreenshotData;
        }

        /// <summary>
        /// 截取渲染后的屏幕内容
        /// </summary>
        public void GetScreenshot(Button evt = null, System.Action<ScreenshotData> callback = null)
        {
            if (inProcess)
            {
                return;
            }
            LockScreenshotProcess(evt);
            getScreenshotCallbackAction = callback;
            if (screenshotAutoShow.enableAutoShow)
            {
                if (screenshotAutoShow.setTimeScale)
                {
                    TimeManager.scale = 0;
                }
            }
            StartCoroutine(RenderScreenToTexture(GetScreenshotResult));
        }

        /// <summary>
        /// Passes the finished shot to auto-show first, then to the caller's callback.
        /// </summary>
        private void GetScreenshotResult(ScreenshotData data)
        {
            CheckAutoShowScreenshotElement(data);
            if (getScreenshotCallbackAction != null)
            {
                getScreenshotCallbackAction(data);
            }
        }

        public System.Action<ScreenshotData> getScreenshotCallbackAction;

        /// <summary>
        /// WaitForEndOfFrame makes ReadPixels copy the fully rendered frame, UI included, from the
        /// screen, which is the active render target at that point.
        /// </summary>
        public IEnumerator RenderScreenToTexture(System.Action<ScreenshotData> callback)
        {
            yield return new WaitForEndOfFrame();
            Rect mRect = new Rect(0, 0, Screen.width, Screen.height);
            Texture2D mTexture = TextureUtility.CreateTexture((int)(mRect.width), (int)(mRect.height), TextureFormat.RGB24, false);
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();

            currnetScreenshotData = TextureToFile(DealScreenShot(mTexture), GetFullFileName(pictureFormat));
            if (callback != null)
            {
                callback(currnetScreenshotData);
            }
        }

        /// <summary> 
        /// 截取摄像机拍摄的画面 
        /// </summary> 
        /// <returns>The texture.</returns> 
        ScreenshotData CaptureCameraScreenshot(List<Camera> cameraList, string path)
        {
            return CaptureCameraScreenshot(cameraList, Screen.width, Screen.height, path);
        }

        /// <summary> 
        /// 截取摄像机拍摄的画面 
        /// </summary> 
        /// <returns>The texture.</returns> 
        ScreenshotData CaptureCameraScreenshot(List<Camera> cameraList, int width, int height, string path)
        {
            Rect mRect = new Rect(0, 0, width, height);
            RenderTexture render = new RenderTexture((int)(mRect.width), (int)(mRect.height), 24);
            for (int i = 0; i < cameraList.Count; i++)
            {
                cameraList[i].targetTexture = render;
                cameraList[i].Render();
            }
            RenderTexture.active = render;
            Texture2D mTexture = TextureUtility.CreateTexture((int)(mRect.width), (int)(mRect.height), TextureFormat.RGB24, false);
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();

            for (int i = 0; i < cameraList.Count; i++)
            {
                cameraList[i].targetTexture = null;
            }
            RenderTexture.active = null;
            if (Application.isPlaying)
            {
                Destroy(render);
            }
            else
            {
                DestroyImmediate(render);
            }
            return TextureToFile(DealScreenShot(mTexture), path);
        }

        /// <summary>
        /// Scales first and then adds the logo, so the logo is combined at the final resolution.
        /// The logo step is skipped when no logo texture is assigned.
        /// </summary>
        public Texture2D DealScreenShot(Texture2D source)
        {
            if (limitScreenshotSize)
            {
                source = TextureUtility.ScaleTexture(source, (int)(screenshotTargetSize.x), (int)(screenshotTargetSize.y));
            }
            if (addLogo)
            {
                if (screenshotLogo != null)
                {
                    source = TextureUtility.CombineTexture(source, screenshotLogo, screenshotLogotAnchor, screenshotLogoAlpha);
                }
            }
            return source;
        }

        /// <summary>
        /// Creates the folder if it is missing. Any IO error is logged and gives an empty list.
        /// Every file is included whatever its extension. The descending ordinal sort puts the
        /// newest timestamp names first.
        /// </summary>
        private static List<string> LoadScreenshotPaths()
        {
            List<string> list = new List<string>();
            DirectoryInfo directoryInfo = null;
            List<FileInfo> fileList = new List<FileInfo>();
            try
            {
                string screenshot_folder_path = GetScreenshotFolder();
                if (!Directory.Exists(screenshot_folder_path))
                {
                    Directory.CreateDirectory(screenshot_folder_path);
                }
                directoryInfo = new DirectoryInfo(screenshot_folder_path);
                FileInfo[] files = directoryInfo.GetFiles();
                if (files != null && files.Length > 0)
                {
                    fileList.AddRange(files);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Search screenshots path error :" + ex.Message);
            }
            for (int i = 0; i < fileList.Count; i++)
            {
                list.Add(fileList[i].FullName);
            }
            list.Sort((string a, string b) => -string.CompareOrdinal(a, b));
            return list;
        }

        /// <summary>
        /// Picks PNG when "png" appears anywhere in the path, folder and product name included;
        /// otherwise it uses JPG at quality 100. The bytes are encoded before Compress changes the
        /// texture in memory. When the path is empty or any step throws, it returns an entry with
        /// no path or texture, which IsNullOrEmpty reports as empty.
        /// </summary>
        private static ScreenshotData TextureToFile(Texture2D tex, string path)
        {
            ScreenshotData data = new ScreenshotData();
            if (!string.IsNullOrEmpty(path))
            {
                try
                {
                    byte[] bytes = null;
                    if (path.Contains("png"))
                    {
                        bytes = tex.EncodeToPNG();
                    }
                    else
                    {
                        bytes = tex.EncodeToJPG(100);
                    }

                    tex.Compress(false);
                    tex.Apply();

                    // The folder is everything before the last separator in the path.
                    string folder = path.Substring(0, path.LastIndexOf(FolderSeparatedStr(path)));
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    File.WriteAllBytes(path, bytes);
                    Debug.Log("Save Screenshot " + path);

                    data.path = path;
                    data.tex = tex;
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
            }
            else
            {
                Debug.Log("invalid file path");
            }
            return data;
        }

        /// <summary>
        /// Returns "/" if the path contains any forward slash and "\\" otherwise. A null or empty
        /// path falls back to persistentDataPath.
        /// </summary>
        public static string FolderSeparatedStr(string path = "")
        {
            if (string.IsNullOrEmpty(path))
            {
                path = Application.persistentDataPath;
            }
            if (path.LastIndexOf("/") != -1)
            {
                return "/";
            }
            else
            {
                return "\\";
            }
        }

        /// <summary>
        /// Type.ToString gives the namespace-qualified name, and only the part after the last dot
        /// is kept. For example, "MobileScreenshot.MobileScreenshotManager" becomes
        /// "MobileScreenshotManager".
        /// </summary>
        public static string GetShortTypeName<T>()
        {
            string name = (typeof(T)).ToString();
            if (name.LastIndexOf(".") != -1)
            {
                name = name.Substring(name.LastIndexOf(".") + 1);
            }
            return name;
        }

        /// <summary>
        /// Scales the screen size down evenly so the width does not exceed initSize.x. For example,
        /// a 3840×2160 screen with a width of 1920 is divided by 2, giving 1920×1080. A narrower
        /// screen is returned unchanged.
        /// </summary>
        public static Vector2 GetFitScreenSize(Vector2 initSize)
        {
            Vector2 size = new Vector2(Screen.width, Screen.height);
            if (Screen.width > initSize.x)
            {
                size /= (Screen.width / initSize.x);
            }
            return size;
        }

        /// <summary>
        /// Deletes every file in the folder, but the try around the loop stops at the first failed
        /// delete. dataList is cleared and the view reloaded only while the gallery is visible.
        /// Otherwise the stale entries stay until the next Show sees the count change.
        /// </summary>
        public void ClearAllScreenshots()
        {
            List<string> screenshotPath = LoadScreenshotPaths();
            try
            {
                for (int i = 0; i < screenshotPath.Count; i++)
                {
                    File.Delete(screenshotPath[i]);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Clear Screenshot Error : " + ex.Message);
            }

            if (scrollViewCanvas.gameObject.activeSelf)
            {
                dataList.Clear();
                scrollViewCanvas.Load(dataList, -1);
            }
            MobileScreenshotBrowerButton.ClearElementCount();
        }
        /// <summary>
        /// Guards Init so it runs once.
        /// </summary>
        bool initFlag = false;
    }
}
