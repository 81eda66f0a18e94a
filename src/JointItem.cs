/*
 * Abstract base for jointed parts: shared fields hold the driven axis, limits, current value,
 * update loop and finish callback, and subclasses implement Init, BeginAction, EndAction and
 * FreshItem.
 */
using DG.Tweening;
using UnityEngine;

public abstract class JointItem :MonoBehaviour
{
    public float actionTargetTime;
    public int actionDirection=0;
    public Vector3 actionCurrentValue;
    public Vector2 actionLimit;
    public bool xAxis;
    public bool yAxis;
    public bool zAxis;
    public UpdateType updateType= UpdateType.Normal;

    public System.Action<GameObject> endActionCallBack;

    public abstract void Init();
    public abstract void BeginAction(int direction, System.Action<GameObject> callBack);
    public abstract void EndAction();
    public abstract void FreshItem();

}
