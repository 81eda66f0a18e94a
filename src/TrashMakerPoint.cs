/*
 * Marks a spawn spot for a trash can group and draws an editor icon there, red when selected and
 * yellow otherwise. SetTrashcanConnect hands any barrier and can group the point already holds to
 * the DestroyObject helper, then spawns a copy of the given prefab at the point's position and
 * rotation and flags the point as busy.
 */
using UnityEngine;
using ExtensityMethodLibrary;
/// <summary>
/// 生成垃圾桶的传送门
/// </summary>
public class TrashMakerPoint : MonoBehaviour
{
    /// <summary>
    /// 是否被占用
    /// </summary>
    public bool isBusyNow;
    public TrashcanConnectInfo trashcanConnectInfo;
    public TrashcanBarrier trashcanBarrier;

    private void Start()
    {

    }
    private void Update()
    {

    }
    void OnDrawGizmos()
    {
        DrawGizmo(false);
    }
    void OnDrawGizmosSelected()
    {
        DrawGizmo(true);
    }
    public void DrawGizmo(bool isSelect)
    {
        Color gizom_color = isSelect ? Color.red : Color.yellow;
        string gizom_icon_path = isSelect ? "TriggerPoint/Selected.png" : "TriggerPoint/UnSelected.png";
        Gizmos.color = gizom_color;
        Gizmos.DrawIcon(transform.position, gizom_icon_path);
    }
    /// <summary>
    /// Returns the new instance so the caller can name and set it up; isBusyNow is only ever set to
    /// true in this class.
    /// </summary>
    public TrashcanConnectInfo SetTrashcanConnect(TrashcanConnectInfo targetPrefab)
    {
        if (trashcanBarrier != null)
        {
            trashcanBarrier.gameObject.DestroyObject();
        }
        if (trashcanConnectInfo != null)
        {
            trashcanConnectInfo.gameObject.DestroyObject();
        }
        isBusyNow = true;
        trashcanConnectInfo = Instantiate(targetPrefab);
        trashcanConnectInfo.transform.position = transform.position;
        trashcanConnectInfo.transform.rotation = transform.rotation;
        return trashcanConnectInfo;
    }
}
