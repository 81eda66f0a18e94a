/*
 * Pages through the screenshot list in a looping gallery. It reuses a small fixed pool of
 * 2*preLoadCountInSidee+1 element views, wrapping each one by the pool width when it drifts past
 * LimitPosition. The page root's x position is the single source of truth: the current index is
 * computed from it, and each Update eases it toward a target position using unscaled time, so
 * paging works while the game is paused. Drag events arrive as UnityEvents, and beginning or
 * ending a drag snaps the target to the nearest page. Each frame the centre element and its
 * neighbours are fed data, and textures outside a preload window can be disposed.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

namespace MobileScreenshot
{
    /// <summary>
    /// Relays event-system drag callbacks to UnityEvents wired in the inspector. The pointer data
    /// is not passed on.
    /// </summary>
    public class MobileScreenshotScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        public UnityEngine.Events.UnityEvent onBeginDragEvent = new UnityEngine.Events.UnityEvent();
        [SerializeField]
        public UnityEngine.Events.UnityEvent onDragEvent = new UnityEngine.Events.UnityEvent();
        [SerializeField]
        public UnityEngine.Events.UnityEvent onEndDragEvent = new UnityEngine.Events.UnityEvent();

        public void OnBeginDrag(PointerEventData eventData)
        {
            onBeginDragEvent.Invoke();
        }
        public void OnDrag(PointerEventData eventData)
        {
            onDragEvent.Invoke();
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            onEndDragEvent.Invoke();
        }
    }
    public class MobileScreenshotScrollView : MonoBehaviour
    {

        public MobileScreenshotManager manager;
        public MobileScreenshotElement elementPrefab;
        /// <summary>
        /// 显示区域容器
        /// </summary>
        public RectTransform showPosition;

        public Color elementEmptyColor = Color.grey;
        public float pagesOffset = 10;
        public float pageMoveSpeed = 800;
        public float pageMoveDuration = 1f;

        /// <summary>
        /// One page step is the element width plus the gap. For example, width 600 and offset 10
        /// give 610.
        /// </summary>
        private float pageDistance
        {
            get
            {
                return elementPrefab.Width + pagesOffset;
            }
        }

        public Vector3 pageLocalPositionVector;
        public RectTransform pageRoot;

        /// <summary>
        /// Reads and writes only the x of pageRoot's localPosition. pageLocalPositionVector is just
        /// a scratch copy.
        /// </summary>
        public float PagePosition
        {
            get
            {
                pageLocalPositionVector = pageRoot.transform.localPosition;
                return pageLocalPositionVector.x;
            }
            set
            {
                pageLocalPositionVector = pageRoot.transform.localPosition;
                pageLocalPositionVector.x = value;
                pageRoot.transform.localPosition = pageLocalPositionVector;
            }
        }

        /// <summary>
        /// Multiplier used by ShowPageElement to keep indexes from growing without limit while
        /// looping.
        /// </summary>
        public int loopClampCount = 5;

        public MobileScreenshotElement currentElement
        {
            get
            {
                return Element(CurrentDataIndex);
            }
        }

        /// <summary>
        /// Wraps any integer into the pool's range. Returns null when the pool is empty.
        /// </summary>
        public MobileScreenshotElement Element(int index)
        {
            if (screenshotElementList.Count == 0)
            {
                return null;
            }
            return screenshotElementList[RepeatIndex(index, (screenshotElementList.Count))];
        }

        /// <summary>
        /// Wraps the index into [0, Count) by repeated adding or subtracting. For example, (-1, 5)
        /// gives 4 and (7, 5) gives 2. A Count of 0 gives 0.
        /// </summary>
        public int RepeatIndex(int index, int Count)
        {
            if (Count == 0)
            {
                index = 0;
                return index;
            }

            while (index < 0)
            {
                index += Count;
            }

            while (index >= Count)
            {
                index -= Count;
            }
            return index;
        }

        public ScreenshotData currentData
        {
            get
            {
                return Data(CurrentDataIndex);
            }
        }

        /// <summary>
        /// An empty list returns the shared ScreenshotData.Empty rather than null.
        /// </summary>
        public ScreenshotData Data(int index)
        {
            if (dataList.Count == 0)
            {
                return ScreenshotData.Empty;
            }
            return dataList[RepeatIndex(index, dataList.Count)];
        }


        public void Reset()
        {
            this.gameObject.name = MobileScreenshotManager.GetShortTypeName<MobileScreenshotScrollView>();
        }

        public Transform loadingFlag;
        public float rotationSpeed;
        public float targetPagePosition;

        /// <summary>
        /// Sets time scale to 0 every frame while the gallery is active, if setTimeScale is on. The
        /// manager's Hide restores it.
        /// </summary>
        void Update()
        {
            if (setTimeScale)
            {
                TimeManager.scale = 0f;
            }
            FreshPagePosition();
        }

        /// <summary>
        /// When not dragging, moves toward the target at pageMoveSpeed per unscaled second; while
        /// dragging, only the label is refreshed. An element whose visible x (Position +
        /// PagePosition) lies beyond ±(LimitPosition + a quarter page) jumps by the pool width. For
        /// example, pageDistance 610 with a 3-element pool gives a limit of 610 and a threshold of
        /// 762.5, so an element seen at -1220 moves to 610.
        /// </summary>
        void FreshPagePosition()
        {
            if (!onDraging)
            {
                PagePosition = Mathf.MoveTowards(PagePosition, targetPagePosition, pageMoveSpeed * Time.unscaledDeltaTime);
            }
            else
            {
                FreshIndexTextInfo(CurrentDataIndex);
            }

            for (int i = 0; i < screenshotElementList.Count; i++)
            {
                while (screenshotElementList[i].Position + PagePosition < -LimitPosition - (pageDistance / 4))
                {
                    screenshotElementList[i].Position += (pageDistance * screenshotElementList.Count);
                }
                while (screenshotElementList[i].Position + PagePosition > LimitPosition + (pageDistance / 4))
                {
                    screenshotElementList[i].Position -= (pageDistance * screenshotElementList.Count);
                }
            }

            // Shows and spins the loading indicator while the current element's image or its data
            // still has no sprite.
            if (dataList.Count != 0 && currentElement != null && (currentElement.image.sprite == null || currentElement.data.sprite == null))
            {
                loadingFlag.localScale = Vector3.one;
                loadingFlag.Rotate(0, 0, rotationSpeed * Time.unscaledDeltaTime, Space.World);
            }
            else
            {
                loadingFlag.localScale = Vector3.zero;
            }
            FreshElementDatas(CurrentDataIndex);
        }

        public int preLoadCountInSidee = 1;
        /// <summary>
        /// -1 turns off disposal of textures outside the preload window.
        /// </summary>
        public int preLoadDataLimit = -1;
        [SerializeField]
        int _currentDataIndex;
        [SerializeField]
        int _targetDataIndex;
        /// <summary>
        /// The getter derives the index from PagePosition. The setter jumps instantly: it sets the
        /// target, then snaps PagePosition onto it.
        /// </summary>
        int CurrentDataIndex
        {
            get
            {
                _currentDataIndex = CaculatePageIndex(PagePosition);
                return _currentDataIndex;
            }
            set
            {
                TargetDataIndex = value;
                _currentDataIndex = value;
                PagePosition = targetPagePosition;
            }
        }


        /// <summary>
        /// The setter puts the target at -index*pageDistance and sets the speed so the move takes
        /// pageMoveDuration. For example, moving from 0 to index 2 with distance 610 and duration 1
        /// gives a target of -1220 at 1220 per second.
        /// </summary>
        public int TargetDataIndex
        {
            get
            {
                _targetDataIndex = CaculatePageIndex(targetPagePosition);
                return _targetDataIndex;
            }
            set
            {
                targetPagePosition = -value * pageDistance;
                pageMoveSpeed = Mathf.Abs(targetPagePosition - PagePosition) / pageMoveDuration;
                _targetDataIndex = value;
            }
        }

        /// <summary>
        /// Rounds position/pageDistance half away from zero and negates the result, because later
        /// pages sit at negative root positions. For example, with distance 610, -900 truncates to
        /// -1 and stays there, returning 1. -1000 passes -915, becomes -2, and returns 2.
        /// </summary>
        public int CaculatePageIndex(float position)
        {
            int index = (int)(position / pageDistance);
            if (position > 0 && (index * pageDistance + (pageDistance / 2) < position))
            {
                index++;
            }
            else if (position < 0 && (index * pageDistance - (pageDistance / 2) > position))
            {
                index--;
            }
            return -index;
        }

        public bool onDraging = false;

        /// <summary>
        /// Pins the target to the current page so the eased motion does not fight the drag.
        /// </summary>
        public void OnBeginDrag()
        {
            onDraging = true;
            TargetDataIndex = CurrentDataIndex;
        }

        public void OnDrag()
        {

        }

        /// <summary>
        /// Snaps the target to whichever page is nearest where the drag was released.
        /// </summary>
        public void OnEndDrag()
        {
            onDraging = false;
            TargetDataIndex = CurrentDataIndex;
        }

        /// <summary>
        /// Loads the centre and preLoadCountInSidee neighbours on each side, mapping the same
        /// integer separately into the pool and into the data list. Needs Init to have filled the
        /// pool first. Disposal runs only when a limit is set, the limit is larger than the visible
        /// window, and the list is longer than the limit. It then frees every entry outside
        /// InPreLoadRange around the wrapped index.
        /// </summary>
        public void FreshElementDatas(int targetIndex)
        {
            screenshotElementList[RepeatIndex(targetIndex, screenshotElementList.Count)].Load(Data(RepeatIndex(targetIndex, dataList.Count)));
            for (int i = 1; i <= preLoadCountInSidee; i++)
            {
                screenshotElementList[RepeatIndex(targetIndex + i, screenshotElementList.Count)].Load(Data(RepeatIndex(targetIndex + i, dataList.Count)));
                screenshotElementList[RepeatIndex(targetIndex - i, screenshotElementList.Count)].Load(Data(RepeatIndex(targetIndex - i, dataList.Count)));
            }

            //压缩容器
            if (preLoadDataLimit != -1)
            {
                if (preLoadDataLimit > (preLoadCountInSidee * 2 + 1))
                {
                    if (dataList.Count > preLoadDataLimit)
                    {
                        for (int i = 0; i < dataList.Count; i++)
                        {
                            if (!InPreLoadRange(i, RepeatIndex(targetIndex, dataList.Count)))
                            {
                                dataList[i].Dispose();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes preLoadDataLimit odd and shrinks the window to fit inside it. For example, a limit
        /// of 4 with 2 per side gives 1 per side and a limit of 5. The pool is built only once, so
        /// later changes to preLoadCountInSidee do not resize it. Copies of the hidden prefab share
        /// its parent, sit pageDistance apart, and get names zero-padded to the digit count of the
        /// pool size. For example, a pool of 11 gives Element_00 to Element_10.
        /// </summary>
        public void Init()
        {
            if (preLoadDataLimit != -1)
            {
                if ((2 * preLoadCountInSidee + 1) > preLoadDataLimit)
                {
                    preLoadCountInSidee = (preLoadDataLimit - 1) / 2;
                    preLoadDataLimit = (preLoadDataLimit / 2) * 2 + 1;
                }
                else
                {
                    preLoadDataLimit = (preLoadDataLimit / 2) * 2 + 1;
                }
            }

            if (screenshotElementList.Count == 0)
            {
                elementPrefab.gameObject.SetActive(false);
                string format = "D" + (preLoadCountInSidee * 2 + 1).ToString().Length;
                for (int i = 0; i <= preLoadCountInSidee * 2; i++)
                {
                    MobileScreenshotElement element = Instantiate(elementPrefab, elementPrefab.transform.position, elementPrefab.transform.rotation);
                    element.gameObject.SetActive(true);
                    element.transform.parent = elementPrefab.transform.parent;
                    element.transform.localPosition = Vector3.right * i * pageDistance;
                    element.transform.localRotation = elementPrefab.transform.localRotation;
                    element.transform.localScale = elementPrefab.transform.localScale;
                    screenshotElementList.Add(element);
                    element.gameObject.name = "Element_" + (i).ToString(format);
                    element.emptyColor = elementEmptyColor;
                }
            }
        }

        /// <summary>
        /// Holds the list passed to Load by reference, so it is the same object as the manager's
        /// dataList.
        /// </summary>
        public List<ScreenshotData> dataList = new List<ScreenshotData>();
        /// <summary>
        /// The arrow buttons appear only when there is more than one entry. A negative showIndex
        /// keeps the current position. Elements are cleared, then every entry's sprite is loaded
        /// from disk before the view snaps to the wrapped current index.
        /// </summary>
        public void Load(List<ScreenshotData> list, int showIndex = -1)
        {
            dataList = list;
            Init();
            leftButton.interactable = dataList.Count > 1;
            rightButton.interactable = dataList.Count > 1;

            leftButton.gameObject.SetActive(dataList.Count > 1);
            rightButton.gameObject.SetActive(dataList.Count > 1);

            if (emptyListTip != null)
            {
                emptyListTip.gameObject.SetActive(dataList.Count <= 0);
            }


            if (showIndex >= 0)
            {
                CurrentDataIndex = showIndex;
            }

            for (int i = 0; i < screenshotElementList.Count; i++)
            {
                screenshotElementList[i].Clear();
            }
            LoadAllSprites();
            ShowPageElement(Mathf.Clamp(RepeatIndex(CurrentDataIndex, dataList.Count), 0, dataList.Count - 1), true);
        }

        /// <summary>
        /// Loads every entry, which restores any textures that the preload limit had disposed.
        /// </summary>
        public void LoadAllSprites()
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                dataList[i].Load(manager);
            }
        }

        public void PageStep(int step)
        {
            PageStep(step, false);
        }
        /// <summary>
        /// Steps relative to the target, not the current page, so repeated taps add up during an
        /// eased move.
        /// </summary>
        public void PageStep(int step, bool withoutTween)
        {
            ShowPageElement(TargetDataIndex + step, withoutTween);
        }

        public bool loop = true;
        /// <summary>
        /// When |index| exceeds count*loopClampCount, the index and both positions shift by the
        /// same whole number of loops, so nothing moves on screen but the numbers stay bounded. For
        /// example, with count 4 and clamp 5, index 21 becomes 1 and the positions shift by 20
        /// pages. Without looping, the arrow at each end is disabled.
        /// </summary>
        public void ShowPageElement(int targetIndex, bool withoutTween = false)
        {

            if (dataList.Count > 1 && Mathf.Abs(targetIndex) > (dataList.Count * loopClampCount))
            {
                int add = 1;
                if (targetIndex < 0)
                {
                    add = -1;
                }
                targetIndex -= dataList.Count * loopClampCount * add;

                targetPagePosition += pageDistance * dataList.Count * loopClampCount * add;
                PagePosition += pageDistance * dataList.Count * loopClampCount * add;
            }

            if (!loop && dataList.Count > 1)
            {
                if (targetIndex == 0)
                {
                    leftButton.interactable = false;
                }
                else
                {
                    leftButton.interactable = true;
                }
                if (targetIndex >= (dataList.Count - 1))
                {
                    rightButton.interactable = false;
                }
                else
                {
                    rightButton.interactable = true;
                }
            }

            if (withoutTween)
            {
                CurrentDataIndex = targetIndex;
            }
            else
            {
                TargetDataIndex = targetIndex;
            }

            pageMoveSpeed = Mathf.Abs(targetPagePosition - PagePosition) / pageMoveDuration;
            FreshIndexTextInfo(TargetDataIndex);
        }

        /// <summary>
        /// Shows the one-based wrapped index over the count, both zero-padded to the count's digit
        /// count. For example, with count 12, index -1 shows "12 / 12". An empty list shows "0 /
        /// 0".
        /// </summary>
        private void FreshIndexTextInfo(int index)
        {
            if (pageIndexText != null)
            {
                pageIndexFormat = "D" + dataList.Count.ToString().Length;
                int add = 0;
                if (dataList.Count != 0)
                {
                    add = 1;
                }
                pageIndexText.text = (RepeatIndex(index, dataList.Count) + add).ToString(pageIndexFormat) + " / " + dataList.Count.ToString(pageIndexFormat);
            }
        }

        public UnityEngine.UI.Button leftButton;
        public UnityEngine.UI.Button rightButton;

        public GameObject emptyListTip;
        public Text pageIndexText;
        public string pageIndexFormat;

        /// <summary>
        /// The half-window comes from preLoadDataLimit, not from preLoadCountInSidee, and it wraps
        /// around the list ends. For example, with count 10, limit 5 (2 per side) and showedIndex
        /// 0, indexes 9 and 8 are in range, and 7 is not.
        /// </summary>
        public bool InPreLoadRange(int index, int showedIndex)
        {
            bool preLoadFlag = false;
            int preLoadCountInSide = (preLoadDataLimit - 1) / 2;
            if (index == showedIndex)
            {
                preLoadFlag = true;
            }
            if (!preLoadFlag && index > showedIndex)
            {
                if ((index - showedIndex) <= preLoadCountInSide)
                {
                    preLoadFlag = true;
                }
                else if ((index - dataList.Count - showedIndex) >= -preLoadCountInSide)
                {
                    preLoadFlag = true;
                }
            }
            if (!preLoadFlag && index < showedIndex)
            {
                if ((index - showedIndex) >= -preLoadCountInSide)
                {
                    preLoadFlag = true;
                }
                else if ((index + dataList.Count - showedIndex) <= preLoadCountInSide)
                {
                    preLoadFlag = true;
                }
            }
            return preLoadFlag;
        }

        /// <summary>
        /// Farthest visible page offset before an element is wrapped. It is measured with
        /// preLoadCountInSidee, so it matches the pool built in Init.
        /// </summary>
        public float LimitPosition
        {
            get
            {
                return pageDistance * preLoadCountInSidee;
            }
        }

        public UnityEngine.UI.ScrollRect pageScrollRect;

        /// <summary>
        /// Returns the last index whose entry has the same path as the element's data, or -1 for a
        /// null element or no match.
        /// </summary>
        int DataIndex(MobileScreenshotElement elemet)
        {
            int dataIndex = -1;
            if (elemet != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (dataList[i] == elemet.data)
                    {
                        dataIndex = i;
                    }
                }
            }
            return dataIndex;
        }

        int DataIndex(int screenshotElementIndex)
        {
            return DataIndex(Element(screenshotElementIndex));
        }

        public List<MobileScreenshotElement> screenshotElementList = new List<MobileScreenshotElement>();
        public bool setTimeScale = true;
    }
}
