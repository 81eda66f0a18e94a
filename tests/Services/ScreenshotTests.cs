/*
 * Exercises the screenshot feature from capture to gallery. A shot is scaled to the target size,
 * stamped with the logo and written as a PNG under Pictures/Screenshots/Game beside the data path.
 * A preview then pauses the game until the player saves or discards the shot, and a gallery
 * browser pages through the saved files newest first. BuildScene wires by hand every reference the
 * preview, browser, demo buttons and manager need, and each test calls it, some after writing
 * files into folder. The gallery button's badge counts saved shots, a count kept in PlayerPrefs
 * under "MobileScreenshotBrowerButton_ElementCount".
 */
using System.IO;
using MobileScreenshot;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenshotTests : ServiceTest
{
    /// <summary>
    /// Where the shots are expected, computed in the constructor from the data path before that
    /// path is moved down.
    /// </summary>
    readonly string folder;
    MobileScreenshotManager manager;
    MobileScreenshotAutoShow preview;
    MobileScreenshotScrollView browser;
    MobileScreenshotScrollRect scrollRect;
    MobileScreenshotBrowerButton galleryButton;
    MobileScreenshotDemo demo;
    Button shot, cameraShot, cameraListShot, save, discard, left, right, close, clear;
    Text badge;

    public ScreenshotTests()
    {
        // On the device the data path lies under .../Android/...; the shots go to Pictures/Screenshots beside it.
        folder = Path.Combine(Host.DataPath, "Pictures", "Screenshots", "Game");
        // Runs after folder is computed, so folder stays beside the Android subtree rather than
        // inside it.
        Host.DataPath = Path.Combine(Host.DataPath, "Android", "data", "files");
    }

    void BuildScene()
    {
        Host.Build(() =>
        {
            Transform canvas = Ui<RectTransform>("Canvas");
            galleryButton = Ui<MobileScreenshotBrowerButton>("Gallery", canvas);
            galleryButton.gameObject.AddComponent<Button>();
            // The dot's scale shows the badge: one after a save, zero once the gallery is opened,
            // as the tests below check.
            galleryButton.dotFlag = Ui<RectTransform>("Dot", galleryButton.transform);
            badge = galleryButton.targetElementCountText = Ui<Text>("Count", galleryButton.dotFlag);

            preview = Ui<MobileScreenshotAutoShow>("MobileScreenshotAutoShow", canvas);
            preview.canvasGroup = preview.gameObject.AddComponent<CanvasGroup>();
            preview.bgMask = Ui<Image>("Mask", preview.transform);
            preview.animationRoot = Ui<RectTransform>("Root", preview.transform);
            preview.showElement = Element("Shot", preview.animationRoot);
            preview.animationHidePosition = Ui<RectTransform>("HidePosition", canvas);
            preview.animationSavePosition = preview.animationSaveInitPosition = Ui<RectTransform>("SavePosition", canvas);
            save = ButtonTo("Save", preview.SaveCurrentScreenshot, preview.animationRoot);
            discard = ButtonTo("Discard", preview.DiscardCurrentScreenshot, preview.animationRoot);
            // These are the preview's buttons; the save test checks that save is active again once
            // the preview closes.
            preview.buttons = new[] { save.gameObject, discard.gameObject };

            browser = Ui<MobileScreenshotScrollView>("MobileScreenshotScrollView", canvas);
            browser.pageRoot = Ui<RectTransform>("Pages", browser.transform);
            browser.elementPrefab = Element("Element", browser.pageRoot);
            browser.showPosition = Ui<RectTransform>("ShowPosition", browser.transform);
            browser.loadingFlag = Ui<RectTransform>("Loading", browser.transform);
            browser.emptyListTip = Ui<Text>("NoShots", browser.transform).gameObject;
            browser.pageIndexText = Ui<Text>("PageIndex", browser.transform);
            browser.leftButton = left = ButtonTo("Left", () => browser.PageStep(-1), browser.transform);
            browser.rightButton = right = ButtonTo("Right", () => browser.PageStep(1), browser.transform);
            close = ButtonTo("Close", () => manager.Hide(), browser.transform);
            clear = ButtonTo("Clear", () => manager.ClearAllScreenshots(), browser.transform);
            scrollRect = Ui<MobileScreenshotScrollRect>("ScrollRect", browser.transform);
            // Drag events from the scroll rect reach the browser, which uses the end of a drag to
            // settle on a page.
            scrollRect.onBeginDragEvent.AddListener(browser.OnBeginDrag);
            scrollRect.onEndDragEvent.AddListener(browser.OnEndDrag);

            demo = Ui<MobileScreenshotDemo>("Demo", canvas);
            demo.cameraList.Add(new GameObject("Camera").AddComponent<Camera>());
            demo.screenshotUIButton = shot = ButtonTo("Shot", demo.GetScreenshot, canvas);
            demo.screenshotSingleCameraButton = cameraShot = ButtonTo("CameraShot", () => demo.GetScreenshotWithSingleCamera(0), canvas);
            demo.screenshotCameraListButton = cameraListShot = ButtonTo("CameraListShot", demo.GetScreenshotWithCameraList, canvas);

            manager = new GameObject("MobileScreenshotManager").AddComponent<MobileScreenshotManager>();
            manager.screenshotAutoShow = preview;
            manager.scrollViewCanvas = browser;
            browser.manager = manager;
            manager.screenshotLogo = TextureUtility.CreateColorTexture(Color.white, new Vector2(8, 8));
            // Every shot is scaled to 640 x 360; the logo set just above is 8 x 8 and white.
            manager.screenshotTargetSize = new Vector2(640, 360);
            manager.pictureFormat = "png";
        });
        // One step lets the components start before any test clicks.
        Host.Step();
    }

    static MobileScreenshotElement Element(string name, Transform parent)
    {
        MobileScreenshotElement element = Ui<MobileScreenshotElement>(name, parent);
        element.gameObject.AddComponent<Image>();
        element.Reset();
        return element;
    }

    string[] Shots()
    {
        // Gives an empty array while the folder does not exist yet, so Assert.Single and
        // Assert.Empty work before any shot.
        return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
    }

    void TakeShot()
    {
        Click(shot);
        // The preview does not appear within the click itself, so the host runs frames until it
        // does and fails after the given limit.
        Assert.True(Host.RunUntil(() => preview.gameObject.activeSelf, 2));
    }

    [Fact]
    public void AShotOfTheScreenIsScaledMarkedWithTheLogoAndSavedAsPng()
    {
        BuildScene();
        Assert.False(preview.gameObject.activeSelf || browser.gameObject.activeSelf);

        TakeShot();

        string file = Assert.Single(Shots());
        Assert.EndsWith(".png", file);
        Texture2D saved = new Texture2D(2, 2);
        Assert.True(saved.LoadImage(File.ReadAllBytes(file)));
        Assert.Equal(640, saved.width);
        Assert.Equal(360, saved.height);
        // The 8 x 8 logo sits in the bottom-right corner: (639, 0) is inside it, while (631, 0)
        // lies just left of columns 632 to 639 and (639, 8) just above rows 0 to 7.
        Assert.Equal(Color.white, saved.GetPixel(639, 0));
        Assert.Equal(Color.black, saved.GetPixel(631, 0));
        Assert.Equal(Color.black, saved.GetPixel(639, 8));
        Assert.Equal(file, preview.showElement.data.path);
        Assert.Equal(640, preview.showElement.image.sprite.texture.width);
        // While the preview is up, the game is paused and the shot button is disabled.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(shot.enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ThePreviewDiscardsTheShotOrSavesItAndCountsItOnTheBadge()
    {
        BuildScene();
        TakeShot();
        string first = preview.showElement.data.path;

        // Discarding deletes the file, leaves the badge at 0, restores time and enables the shot
        // button again.
        Click(discard);
        Assert.True(Host.RunUntil(() => !preview.gameObject.activeSelf, 3));
        Assert.False(File.Exists(first));
        Assert.Equal("0", badge.text);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(shot.enabled);

        TakeShot();
        Click(save);
        Assert.True(Host.RunUntil(() => !preview.gameObject.activeSelf, 3));
        Assert.True(File.Exists(preview.showElement.data.path));
        Assert.Equal("1", badge.text);
        // After a further second, the dot has grown to full scale for the one unseen save.
        Host.Run(1f);
        Assert.Equal(Vector3.one, galleryButton.dotFlag.localScale);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(save.gameObject.activeSelf && shot.enabled);
    }

    [Fact]
    public void TheBrowserListsTheSavedShotsNewestFirstAndPagesThroughThem()
    {
        // Stamps ending 1 to 3; newest first puts ...03.png on page 1 and ...01.png on page 3.
        Directory.CreateDirectory(folder);
        for (int i = 1; i <= 3; i++)
            File.WriteAllBytes(Path.Combine(folder, "2024010100000" + i + ".png"),
                TextureUtility.CreateColorTexture(Color.red, new Vector2(16, 9)).EncodeToPNG());
        // The badge shows this stored count of 2, not the three files on disk.
        PlayerPrefs.SetInt("MobileScreenshotBrowerButton_ElementCount", 2);
        BuildScene();
        Assert.Equal("2", badge.text);

        Click(galleryButton);
        Host.Run(0.5f);
        Assert.True(browser.gameObject.activeSelf);
        // Opening the gallery clears the badge, hides the dot and pauses time.
        Assert.Equal("0", badge.text);
        Assert.Equal(Vector3.zero, galleryButton.dotFlag.localScale);
        Assert.Equal("1 / 3", browser.pageIndexText.text);
        Assert.EndsWith("03.png", browser.currentElement.data.path);
        Assert.Equal(16, browser.currentElement.image.sprite.texture.width);
        Assert.Equal(0f, Time.timeScale);

        Click(right);
        Host.Run(1.5f);
        Assert.Equal("2 / 3", browser.pageIndexText.text);
        Assert.EndsWith("02.png", browser.currentElement.data.path);
        // Dragging the page position left by one element width plus pagesOffset moves one page on,
        // from 2 to 3, once the drag ends.
        ExecuteEvents.Execute(scrollRect.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.beginDragHandler);
        browser.PagePosition -= browser.elementPrefab.Width + browser.pagesOffset;
        Host.Step();
        ExecuteEvents.Execute(scrollRect.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.endDragHandler);
        Assert.Equal("3 / 3", browser.pageIndexText.text);
        // From the last page, right wraps to page 1, and left from page 1 wraps back to page 3,
        // which holds ...01.png.
        Click(right);
        Assert.Equal("1 / 3", browser.pageIndexText.text);
        Click(left);
        Host.Run(1.5f);
        Assert.EndsWith("01.png", browser.currentElement.data.path);

        Click(close);
        Assert.False(browser.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void WithoutAnAndroidFolderInTheDataPathTheShotsGoUnderTheDataFolder()
    {
        // Three GetDirectoryName calls strip Game, Screenshots and Pictures, leaving the original
        // data path with no Android part, and the shot must still land in folder.
        Host.DataPath = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(folder)));
        BuildScene();

        TakeShot();

        Assert.Single(Shots());
    }

    [Fact]
    public void FarPagesOverTheLoadLimitGiveBackTheirTextures()
    {
        Directory.CreateDirectory(folder);
        for (int i = 1; i <= 6; i++)
            File.WriteAllBytes(Path.Combine(folder, "2024010100000" + i + ".png"),
                TextureUtility.CreateColorTexture(Color.red, new Vector2(16, 9)).EncodeToPNG());
        BuildScene();
        // Six files against a load limit of five.
        browser.preLoadDataLimit = 5;
        Click(galleryButton);

        // Seven left clicks wrap from page 1: 6, 5, 4, 3, 2, 1, 6, so the browser ends on "6 / 6".
        for (int i = 0; i < 7; i++)
            Click(left);
        Host.Run(1.5f);

        Assert.Equal("6 / 6", browser.pageIndexText.text);
        // The third-newest entry must have given back its texture by now; == null also holds for a
        // destroyed texture.
        Assert.True(browser.dataList[2].tex == null);
    }

    [Fact]
    public void ACameraShotIsWrittenAtOnceAndClearingDeletesEveryShot()
    {
        BuildScene();

        // The single-camera shot writes its file at once, while the camera-list click adds no
        // second file and leaves its button enabled.
        Click(cameraShot);
        Click(cameraListShot);

        string file = Assert.Single(Shots());
        Assert.Equal(file, preview.showElement.data.path);
        Assert.False(cameraShot.enabled);
        Assert.True(cameraListShot.enabled);
        Click(galleryButton);
        Assert.Equal("1 / 1", browser.pageIndexText.text);
        // With a single page, both arrows are hidden.
        Assert.False(left.gameObject.activeSelf || right.gameObject.activeSelf);

        // Clearing deletes every file, shows the empty tip, shows "0 / 0" and stores a count of 0.
        Click(clear);

        Assert.Empty(Shots());
        Assert.True(browser.emptyListTip.activeSelf);
        Assert.Equal("0 / 0", browser.pageIndexText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("MobileScreenshotBrowerButton_ElementCount", -1));
        // Releasing Escape must request quitting after one frame.
        Host.KeyUp(KeyCode.Escape);
        Host.Step();
        Assert.True(Host.QuitRequested);
    }
}
