/*
 * Drives a dropdown-style list. A header button (selectValue) shows the current choice, and a root
 * RectTransform holds one button per string, cloned from a hidden prefab. Init reuses, destroys or
 * clones buttons to match the list, lays them out with UpdateSizeInfo, snaps the root to its
 * folded or unfolded scale and sets the selection. ToggleFold animates the root's scale with
 * DOTween, and its alpha too if it has a CanvasGroup. OnSelect maps a clicked button back to its
 * string by index, stores it in Value and folds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;


    using WelbeVel;
using DG.Tweening.Core;
    public class FoldItem : MonoBehaviour
    {
        public RectTransform itemButtonRoot;
        /// <summary>
        /// Placeholder used when a requested value is not in itemList or a clicked button is
        /// unknown.
        /// </summary>
        private const string emptyValue = "--------";
        public Button selectValue;
        /// <summary>
        /// Kept index-aligned with itemButtons: OnSelect reads itemList[index] for the button at
        /// the same index.
        /// </summary>
        public List<string> itemList = new List<string>();
        public List<Button> itemButtons = new List<Button>();
        public Button itemPrefab;
        public FoldDirction direction = FoldDirction.Down;
        public bool AutoInit;
        /// <summary>
        /// UpdateSizeInfo sets offset and interval. offset is the header's size along the fold axis
        /// and interval is one item's size; both are signed by the direction.
        /// </summary>
        private Vector3 offset;
        private Vector3 interval;
        private const float foldTweenTime = 0.5f;
        public enum FoldDirction
        {
            Up,
            Down,
            Left,
            Right
        }

        public UnityEvent ValueChangeEvent = new UnityEvent();
        /// <summary>
        /// Scale the root takes when folded; UpdateSizeInfo switches it to flatten X instead of Y
        /// for Left and Right.
        /// </summary>
        Vector3 foldScale = new Vector3(1, 0, 1);
        Vector3 unfoldScale = Vector3.one;
        /// <summary>
        /// True means the list is closed; Init and ToggleFold read it to choose foldScale or
        /// unfoldScale.
        /// </summary>
        public bool foldFlag = true;
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {


                // An unknown string is replaced by the placeholder rather than rejected, so the
                // setter does not throw on bad input.
                if (!itemList.Contains(value))
                {
                    Debug.LogError(this.gameObject.name + " didn't have a selection of " + value);
                    value = emptyValue;
                }

                // An equal value skips both the event and the text update, so assigning the same
                // value twice has no effect.
                if (value != _value)
                {
                    _value = value;
                    if (ValueChangeEvent != null)
                    {
                        ValueChangeEvent.Invoke();
                    }
                    UpdateSelectText();
                }
            }
        }

        string _value = string.Empty;

        void UpdateSelectText()
        {
            selectValue.GetComponentInChildren<Text>().text = _value;
            selectValue.name = _value;
        }

        void Start()
        {
            if (AutoInit)
            {
                Init();
            }
        }

        /// <summary>
        /// Rebuilds from the current itemList and keeps the current selection.
        /// </summary>
        [ContextMenu("Init")]
        public void Init()
        {
            Init(itemList);
        }

        public void Init(string selectItem)
        {
            Init(itemList, selectItem);
        }

        public void Init(List<string> targetList)
        {
            Init(targetList, _value);
        }
        public void Init(List<string> targetList, string selectItem)
        {
            itemList = targetList;
            itemPrefab.gameObject.SetActive(false);
            // Rebuilds only when the count or the button names differ from targetList. Each button
            // is named after its string, so an unchanged list skips all object work and layout.
            if (itemButtons.Count != targetList.Count || !itemButtons.Select(b => b != null ? b.name : null).SequenceEqual(targetList))
            {
                // Destroyed Unity objects compare equal to null and are dropped first. The i--
                // keeps the element that shifts into slot i from being skipped.
                for (int i = 0; i < itemButtons.Count; i++)
                {
                    if (itemButtons[i] == null)
                    {
                        itemButtons.RemoveAt(i);
                        i--;
                    }
                }

                // Buttons past the new list's length are destroyed; for example, 5 buttons and 3
                // strings leaves indices 0 to 2.
                for (int i = 0; i < itemButtons.Count; i++)
                {
                    if (i >= targetList.Count)
                    {
                        GameObject.Destroy(itemButtons[i].gameObject);
                        itemButtons.RemoveAt(i);
                        i--;
                    }
                }

                for (int i = 0; i < targetList.Count; i++)
                {
                    Button itemButton;
                    // Each missing slot gets a prefab clone parented under the root, and the
                    // prefab's scale is copied after reparenting.
                    if (itemButtons.Count <= i)
                    {
                        itemButton = GameObject.Instantiate(itemPrefab);
                        itemButton.transform.parent = itemButtonRoot;
                        itemButton.transform.localScale = itemPrefab.transform.localScale;
                        itemButtons.Add(itemButton);
                    }



                    // Reused and new buttons alike are renamed and relabeled. The label is the
                    // Text on child 0, so the prefab needs a Text as its first child.
                    itemButton = itemButtons[i];
                    itemButton.name = targetList[i];
                    Text itemText = itemButton.transform.GetChild(0).GetComponent<Text>();
                    itemText.text = targetList[i];

                }
                // Layout runs only after a rebuild, so it uses the final button count.
                UpdateSizeInfo();

            }





            // Stops any running fold tween without completing it, then snaps the scale to the
            // state foldFlag describes.
            DOTween.Kill(itemButtonRoot, false);
            itemButtonRoot.transform.localScale = (foldFlag) ? foldScale : unfoldScale;

            // Writing _value first makes the setter see no change for a valid selectItem, so Init
            // fires no ValueChangeEvent. An item missing from the list still becomes the
            // placeholder and does fire it. UpdateSelectText then runs explicitly because the
            // setter skipped it.
            _value = selectItem;
            Value = _value;
            UpdateSelectText();
        }
        [ContextMenu("UpdateSizeInfo")]
        public void UpdateSizeInfo()
        {
            UpdateSizeInfo(direction);
        }
        public void UpdateSizeInfo(FoldDirction targetDirection)
        {
            direction = targetDirection;
            // Example: a header 30 tall, items 40 tall, direction Down and three items give offset
            // (0,-30) and interval (0,-40).
            offset = selectValue.GetComponent<RectTransform>().rect.size;
            interval = itemPrefab.GetComponent<RectTransform>().rect.size;
            if (direction == FoldDirction.Up)
            {
                offset = Vector3.up * offset.y;
                interval = Vector3.up * interval.y;
                foldScale = new Vector3(1, 0, 1);

            }
            else if (direction == FoldDirction.Down)
            {
                offset = Vector3.down * offset.y;
                interval = Vector3.down * interval.y;
                foldScale = new Vector3(1, 0, 1);
            }
            if (direction == FoldDirction.Left)
            {
                offset = Vector3.left * offset.x;
                interval = Vector3.left * interval.x;
                foldScale = new Vector3(0, 1, 1);
            }
            else if (direction == FoldDirction.Right)
            {
                offset = Vector3.right * offset.x;
                interval = Vector3.right * interval.x;
                foldScale = new Vector3(0, 1, 1);
            }
            Vector2 rectTransformPivot = Vector2.one;

            if (direction == FoldDirction.Up || direction == FoldDirction.Down)
            {
                // The root's length is the header plus all items along the fold axis; in the
                // example above that is |-30 + -40*3| = 150.
                itemButtonRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Abs(offset.y + interval.y * itemButtons.Count));
                // Anchor and pivot sit on the edge the list grows from, so scaling toward zero
                // collapses the root onto that edge.
                if (direction == FoldDirction.Up)
                {
                    rectTransformPivot = new Vector2(0.5f, 0);
                    SetAnchorAndPivot(itemButtonRoot, new Vector2(0.5f, 0));
                }
                else
                {
                    rectTransformPivot = new Vector2(0.5f, 1);
                    SetAnchorAndPivot(itemButtonRoot, new Vector2(0.5f, 1));
                }

            }
            else
            {
                itemButtonRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Abs(offset.x + interval.x * itemButtons.Count));
                if (direction == FoldDirction.Left)
                {
                    rectTransformPivot = new Vector2(1, 0.5f);
                    SetAnchorAndPivot(itemButtonRoot, new Vector2(1, 0.5f));
                }
                else
                {
                    rectTransformPivot = new Vector2(0f, 0.5f);
                    SetAnchorAndPivot(itemButtonRoot, new Vector2(0f, 0.5f));
                }

            }
            // Places the root exactly on its anchor point on the parent edge chosen above.
            itemButtonRoot.anchoredPosition3D = Vector3.zero;


            var itemPrefabRectTransform = itemPrefab.GetComponent<RectTransform>();
            itemPrefabRectTransform.anchoredPosition3D = Vector3.zero;
            SetAnchorAndPivot(itemPrefabRectTransform, rectTransformPivot);
            // Button i is placed at offset + interval*i, so in the example the buttons sit at y =
            // -30, -70 and -110. Each one is activated because the prefab it was cloned from is
            // hidden.
            for (int i = 0; i < itemButtons.Count; i++)
            {
                RectTransform btn = itemButtons[i].GetComponent<RectTransform>();
                SetAnchorAndPivot(btn, rectTransformPivot);

                btn.anchoredPosition3D = offset + interval * i;

                itemButtons[i].gameObject.SetActive(true);
            }

        }

        /// <summary>
        /// Anchors and pivot share one point, so anchoredPosition3D is measured from it; the z of
        /// the argument is dropped when it converts to Vector2.
        /// </summary>
        void SetAnchorAndPivot(RectTransform targetRectTransform, Vector3 targetVector)
        {
            targetRectTransform.anchorMin = targetVector;
            targetRectTransform.anchorMax = targetVector;
            targetRectTransform.pivot = targetVector;
        }

        void Update()
        {
        }

        public void ToggleFold()
        {            
            ToggleFold(!foldFlag);
        }
        /// <summary>
        /// Tween time scales with the remaining distance: fully open to fully folded has magnitude
        /// 1 and takes 0.5 s, while reversing halfway takes less. Killing without completing lets
        /// the new tween start from the current scale.
        /// </summary>
        public void ToggleFold(bool fold)
        {
            foldFlag = fold;
            DOTween.Kill(itemButtonRoot, false);           
            Vector3 targetScale = (fold) ? foldScale : unfoldScale;
            itemButtonRoot.DOScale(targetScale, (itemButtonRoot.localScale - targetScale).magnitude * foldTweenTime);
            // The fade is optional and follows the same rule, running from the current alpha to 0
            // or 1.
            CanvasGroup canvas = itemButtonRoot.GetComponent<CanvasGroup>();
            if (canvas != null)
            {
                DOTween.Kill(canvas, false);
                float tartgetAlpha = (fold) ? 0 : 1;
                canvas.DOFade(tartgetAlpha,Mathf.Abs(canvas.alpha- tartgetAlpha)*foldTweenTime);
            }
        }
    

        /// <summary>
        /// Buttons are matched by reference in itemButtons, and one not in the list selects the
        /// placeholder. The list folds in either case.
        /// </summary>
        public void OnSelect(Button clickItem)
        {

            int index = itemButtons.IndexOf(clickItem);
            if (index != -1)
            {
                Value = itemList[index];
            }
            else
            {
                Value = emptyValue;
            }

            ToggleFold(true);
        }
    }
