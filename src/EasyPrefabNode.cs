/*
 * Records a hierarchy of child objects that carry EasyPrefabNode as a flat list, and rebuilds the
 * hierarchy from prefabs. GetNowData walks the children recursively into an
 * EasyPrefabNodeDataTree, then flattens it in pre-order into nodeList with a depth for each entry.
 * LoadAsset removes the current node children and instantiates each entry under the last object
 * created one level up. Components derived from EasyPrefabExData add per-object field values as
 * name, type and value strings, which are read back by reflection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One field value as text: type holds the full type name, such as System.Single, and value is
/// formatted with the invariant culture.
/// </summary>
[System.Serializable]
public class EasyPrefabsStringData
{
    public string Name;
    public string type;
    public string value;
}
public class EasyPrefabExData : MonoBehaviour {
    [HideInInspector]
    public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData>();
    /// <summary>
    /// Overrides call this first and then RegisterValue each field, so repeated captures do not
    /// pile up entries.
    /// </summary>
    public virtual void GetExData()
    {
        dataList.Clear();
    }
    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        // Only bool, float, int and string are restored here; other types are skipped and left to
        // overrides. A Name without a matching public field makes GetField return null and
        // SetValue throw.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].type == typeof(bool).ToString())
            {
                GetType().GetField(list[i].Name).SetValue(this, bool.Parse(list[i].value));
            }
            if (list[i].type == typeof(float).ToString())
            {
                // Parsing with the invariant culture matches RegisterValue, so a saved 1.5 reads
                // back the same under any locale.
                GetType().GetField(list[i].Name).SetValue(this, float.Parse(list[i].value, System.Globalization.CultureInfo.InvariantCulture));
            }
            if (list[i].type == typeof(int).ToString())
            {
                GetType().GetField(list[i].Name).SetValue(this, int.Parse(list[i].value, System.Globalization.CultureInfo.InvariantCulture));
            }
            if (list[i].type == typeof(string).ToString())
            {
                GetType().GetField(list[i].Name).SetValue(this, list[i].value);
            }
        }
    }

    public void RegisterValue<T>(T addValue, string variable)
    {
        EasyPrefabsStringData data = new EasyPrefabsStringData();
        data.Name = variable;
        // The runtime type's FullName is what SetExData compares against, for example System.Int32
        // for an int.
        data.type = addValue.GetType().FullName;
        data.value = System.Convert.ToString(addValue, System.Globalization.CultureInfo.InvariantCulture);
        dataList.Add(data);
    }
}

[System.Serializable]
public class EasyPrefabNodeData
{
    //程序生成的名字
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    /// <summary>
    /// Nesting level below the EasyPrefabNode root: 0 for a direct child, 1 for that child's child,
    /// and so on.
    /// </summary>
    public int depth;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    /// <summary>
    /// Set on the first entry of each sibling group by TreeDataToUseData.
    /// </summary>
    public bool isFirsrOfChild;
}

//读取时的数据结构我们又设计为一棵树了
public class EasyPrefabNodeDataTree
{
    //程序生成的名字
    public string name;
    public Vector3 position;
    public Vector3 angle;
    public Vector3 scale;
    public GameObject prefab;
    public List<EasyPrefabsStringData> exData;
    public List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
}
public class EasyPrefabNode : MonoBehaviour {
    #region UI与工具类统一的变量
    //区分程序生成还是工程化 Data Pre
    public bool CreatBySelf;
    public bool AutoCreat;
    /// <summary>
    /// Passed to Resources.Load during capture, so it has to be the prefab's path under a Resources
    /// folder.
    /// </summary>
    public string assetName = string.Empty;
    public string tag1 = string.Empty;
    public string tag2 = string.Empty;
    public string tag3 = string.Empty;
    #endregion
    #region 内置方法
    // Use this for initialization
    void Start () {
        if (AutoCreat)
        {
            LoadAsset();
        }
	}
    #endregion

    #region 加载方法
    public void LoadAsset()
    {
        
        // Destroy is deferred to the end of the frame, so the old children still exist while the
        // new ones are added.
        CleanNodes();
        List<Transform> FatherList = new List<Transform>();
        // FatherList[0] is this object and FatherList[d + 1] is the latest object created at depth
        // d; because entries are in pre-order, that object is the parent of the next entry at
        // depth d + 1.
        FatherList.Add(transform);
        int depth = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            depth = nodeList[i].depth;
            GameObject AssetGameObeject = Instantiate(nodeList[i].prefab);
            AssetGameObeject.transform.parent = FatherList[depth];
            AssetGameObeject.transform.localPosition = nodeList[i].position;
            AssetGameObeject.transform.localEulerAngles = nodeList[i].angle;
            AssetGameObeject.transform.localScale = nodeList[i].scale;
            if (AssetGameObeject.GetComponent<EasyPrefabExData>() != null)
            {
                AssetGameObeject.GetComponent<EasyPrefabExData>().SetExData(nodeList[i].exData);
            }
            // Example: depths 0, 1, 1, 0 put A under this object, B and C under A, and D under
            // this object again, with D replacing A in FatherList[1].
            if (FatherList.Count <= (depth + 1))
            {
                FatherList.Add(AssetGameObeject.transform);
            }
            else
            {
                FatherList[depth+1] = AssetGameObeject.transform;
            }
        }
    }
    public void GetNowData()
    {
        // Children without EasyPrefabNode are skipped along with their whole subtree.
        List<EasyPrefabNodeDataTree> list = new List<EasyPrefabNodeDataTree>();
        for (int i = 0; i < transform.childCount; i++)
        {
            EasyPrefabNodeDataTree data = new EasyPrefabNodeDataTree();
            Transform tarTrans = transform.GetChild(i);
            if (tarTrans.GetComponent<EasyPrefabNode>()!=null)
            {
                data.name = tarTrans.GetComponent<EasyPrefabNode>().assetName;
                data.prefab = Resources.Load<GameObject>(data.name);
                data.position = tarTrans.localPosition;
                data.angle = tarTrans.localEulerAngles;
                data.scale = tarTrans.localScale;
                if (tarTrans.GetComponent<EasyPrefabExData>() != null)
                {
                    tarTrans.GetComponent<EasyPrefabExData>().GetExData();
                    // This is the component's own list, not a copy, so a later GetExData on that
                    // component clears and refills this entry too.
                    data.exData = tarTrans.GetComponent<EasyPrefabExData>().dataList;
                }
                if (!tarTrans.GetComponent<EasyPrefabNode>().CreatBySelf)
                {
                    ReadFromTransfrom(tarTrans, data);
                }
                
                list.Add(data);
            }
        }
        nodeList = new List<EasyPrefabNodeData>();
        TreeDataToUseData(list,0);
    }
    void ReadFromTransfrom(Transform parent,EasyPrefabNodeDataTree parentNode)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            EasyPrefabNodeDataTree data = new EasyPrefabNodeDataTree();
            Transform tarTrans = parent.GetChild(i);
            if (tarTrans.GetComponent<EasyPrefabNode>()!=null)
            {
                data.name = tarTrans.GetComponent<EasyPrefabNode>().assetName;
                data.prefab = Resources.Load<GameObject>(data.name);
                data.position = tarTrans.localPosition;
                data.angle = tarTrans.localEulerAngles;
                data.scale = tarTrans.localScale;
                if (tarTrans.GetComponent<EasyPrefabExData>() != null)
                {
                    tarTrans.GetComponent<EasyPrefabExData>().GetExData();
                    data.exData = tarTrans.GetComponent<EasyPrefabExData>().dataList;
                }
                if (!tarTrans.GetComponent<EasyPrefabNode>().CreatBySelf)
                {
                    ReadFromTransfrom(tarTrans, data);
                }
                
                parentNode.list.Add(data);
            }
        }
    }
    //把树转变为链表
    void TreeDataToUseData(List<EasyPrefabNodeDataTree> _list, int _depth)
    {
        // Each node is added before its children, which follow with depth + 1; LoadAsset relies on
        // this order to find parents.
        for (int i = 0; i < _list.Count; i++)
        {
            EasyPrefabNodeData data = new EasyPrefabNodeData();
            data.name = _list[i].name;
            data.position = _list[i].position;
            data.angle = _list[i].angle;
            data.scale = _list[i].scale;
            data.prefab = _list[i].prefab;
            data.depth = _depth;
            data.exData = _list[i].exData;
            if (i == 0)
            {
                data.isFirsrOfChild = true;
            }
            nodeList.Add(data);
            TreeDataToUseData(_list[i].list,_depth+1);
        }
    }
    #endregion
    #region 删除方法

    public void CleanNodes()
    {
        // Children are collected first; then only those with EasyPrefabNode are destroyed, and the
        // others stay.
        Transform[] list = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            list[i] = transform.GetChild(i);
        }
        for (int i = 0; i < list.Length; i++)
        {
            Transform tarTrans = list[i];
            if (tarTrans.GetComponent<EasyPrefabNode>()!=null)
            {
               Destroy(tarTrans.gameObject); 
            }
        }
    }
    #endregion

    #region 同步方法
    //编辑器专用接口
    public void FreashAssetName()
    {
        // The object name becomes the Resources path used by capture.
        assetName = gameObject.name;
    }   
    #endregion

    #region 核心变量
    /// <summary>
    /// Written by GetNowData and read by LoadAsset; because it is public, Unity serializes it with
    /// the object.
    /// </summary>
    public List<EasyPrefabNodeData> nodeList = new List<EasyPrefabNodeData>();
    #endregion
}
