/*
 * Moves root back and forth between two stored local positions with an endless DOTween yoyo, and
 * restarts the tween whenever easeType changes; context-menu actions capture or apply those
 * positions.
 */
using UnityEngine;
using DG.Tweening;

public class ConnectArrow : MonoBehaviour {
    public Transform root;
    public float tweenTime;
    public Vector3 tweenOffset;
    public Vector3 initOffset;
    
    public Ease easeType = Ease.OutBack;
    public Ease oldEaseType = Ease.OutBack;

    private void Start()
    {
    }

    private void Update()
    {
        // Comparing against the last applied ease lets an inspector edit to easeType restart the
        // loop with the new curve on the next frame.
        if (oldEaseType != easeType)
        {
            EndTweenConnectArrow();
        }
    }


    public void TweenConnectArrow()
    {
        // Snapping to initOffset first makes every restart begin from the same point; a loop count
        // of -1 means the yoyo never ends.
        SetInitLocalPosition();
        root.DOLocalMove(tweenOffset, tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(easeType);
    }

    public void EndTweenConnectArrow()
    {
        root.DOKill();
        // Recording the ease before restarting keeps Update from restarting the tween again on
        // every frame.
        oldEaseType = easeType;
        TweenConnectArrow();
    }


    [ContextMenu("GetInitLocalPosition")]
    public void GetInitLocalPosition()
    {
        initOffset = root.localPosition;
    }
    [ContextMenu("SetInitLocalPosition")]
    public void SetInitLocalPosition()
    {
        root.localPosition = initOffset;
    }

    [ContextMenu("GetTargetLocalPositon")]
    public void GetTargetLocalPositon()
    {
        tweenOffset = root.localPosition;
    }

    [ContextMenu("SetTargetLocalPositon")]
    public void SetTargetLocalPositon()
    {
        root.localPosition = tweenOffset;
    }
}
