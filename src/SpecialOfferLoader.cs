/*
 * Instantiates a store item prefab once and places it as a child of this UI element with matching
 * size, anchors and pivot. It then hides this element's own frame image by zeroing its alpha.
 * Start calls Init, and Init's flag stops a second spawn.
 */
using UnityEngine;
using UnityEngine.UI;
public class SpecialOfferLoader : MonoBehaviour
{
    public GameObject specialOfferStoreItemPrefab;
    public GameObject specialOfferItem;
    public Image loaderImageFrame;
    public bool initFlag;

    private void Start ()
    {
        Init();
    }

    public void Init()
    {
        // If initFlag is already set, for example from the inspector, nothing is spawned.
        if (!initFlag)
        {
            ShowSpecialOffer();
            initFlag = true;
        }
    }

    [ContextMenu("ShowSpecialOffer")]
    public void ShowSpecialOffer ()
    {
        specialOfferItem = GameObject.Instantiate(specialOfferStoreItemPrefab) as GameObject;
        RectTransform targetRectTransform = specialOfferItem.gameObject.GetComponent<RectTransform>();
        // The new item's RectTransform takes its values from this object's RectTransform.
        RectTransform sourceRectTransform =  gameObject.GetComponent<RectTransform>();
        CopyRectTransformValues(ref targetRectTransform,ref sourceRectTransform);
        HideLoaderFrame();
    }

    [ContextMenu("HideLoaderFrame")]
    public void HideLoaderFrame()
    {
        if (loaderImageFrame == null)
        {
            // Without an assigned frame, the Image on this object is used; if there is none,
            // nothing is hidden.
            loaderImageFrame = gameObject.GetComponent<Image>();
        }
        if (loaderImageFrame != null)
        {
            // Only alpha changes, so restoring alpha alone brings back the original color.
            loaderImageFrame.color = new Color(loaderImageFrame.color.r, loaderImageFrame.color.g, loaderImageFrame.color.b, 0);   
        }
    }

    void CopyRectTransformValues(ref RectTransform targetRectTransform,ref RectTransform sourceRectTransform)
    {
        // Parenting comes first so that the local values set afterward are relative to this
        // element.
        targetRectTransform.parent = sourceRectTransform;
        targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, sourceRectTransform.rect.width);
        targetRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, sourceRectTransform.rect.height);
        targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
        targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
        targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
        targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
        targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
        targetRectTransform.pivot = sourceRectTransform.pivot;
        // These resets come after the anchor and offset copies, so the item always ends with zero
        // local position, no rotation and unit scale.
        targetRectTransform.localPosition = Vector3.zero;
        targetRectTransform.localRotation = Quaternion.identity;
        targetRectTransform.localScale = Vector3.one;
    }

}
