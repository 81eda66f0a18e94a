/*
 * On Awake or from the context menu, moves this object to y = 0, spawns a copy of replaceObj there
 * with the same rotation and parent, then calls DestroyObject on itself.
 */
using UnityEngine;
using ExtensityMethodLibrary;
/// <summary>
/// 地图替换工具类
/// </summary>
public class Replace : MonoBehaviour
{
    public GameObject replaceObj;

    void Awake()
    {
        ReplaceObject();
    }

    [ContextMenu("ReplaceObject")]
    public void ReplaceObject()
    {
        Debug.Log("xdcfds");

        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        GameObject copy = Instantiate(replaceObj, transform.position, transform.rotation);
        copy.transform.parent = transform.parent;
        transform.gameObject.DestroyObject();
    }
}
