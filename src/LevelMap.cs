/*
 * Keeps a level's car start points, trash points and park areas, reachable through a static
 * instance set in Awake. It answers queries on them: a random start point, a random subset of park
 * areas, the trash points within a horizontal radius, and positions moved to the ground and raised
 * by an offset. The point lists are filled by editor context-menu commands, either from every
 * child component or by a recursive search below root.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelMap : MonoBehaviour
{
    public List<Transform> carStartPointsList=new List<Transform>();
    public Transform carStartPointPrefab;

    public Transform trashfactoryTransform;
    public List<ParkArea> trashFactoryParkAreaList = new List<ParkArea>();
    public ParkArea trashFactoryParkAreaPrefab;

    public List<TrashMakerPoint> trashPointList = new List<TrashMakerPoint>();
    public TrashMakerPoint trashPointPrefab;

    public LayerMask groundLayer;
    public float groundDetectDistance=100f;
    public float groundOffset;

    public Transform root;
    public string parentKeyStr;

    /// <summary>
    /// Holds the most recently awakened LevelMap; GetInstance returns null until one has run Awake.
    /// </summary>
    static LevelMap _Instance=null;
    public static LevelMap GetInstance()
    {
        return _Instance;
    }

    private void Awake()
    {
        _Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    [ContextMenu("GetTrashPointList")]
    public void GetTrashPointList()
    {
        trashPointList.Clear();
        trashPointList.AddRange(this.gameObject.GetComponentsInChildren<TrashMakerPoint>());
    }

    [ContextMenu("GetTrashFactoryParkAreaList")]
    public void GetTrashFactoryParkAreaList()
    {
        trashFactoryParkAreaList.Clear();
        trashFactoryParkAreaList.AddRange(this.gameObject.GetComponentsInChildren<ParkArea>());

    }

    public List<TrashMakerPoint> GetAvailableTrashMakerPointList(float maxDistance, List<TrashMakerPoint> targetList,Transform targetTransform)
    {
        // A null or empty list yields null rather than an empty list, so callers must check for
        // null.
        if(targetList ==null||targetList.Count<1)
        {
            return null;
        }
        else
        {
            //参数
            Vector3 offset = Vector3.zero;
            List<TrashMakerPoint> resultList = new List<TrashMakerPoint>();

            //计算
            for(int i=0;i<targetList.Count;i++)
            {
                offset = targetList[i].transform.position - targetTransform.position;
                // Zeroing y makes the test horizontal: a point at (3,10,4) seen from a target at
                // the origin has distance 5 and passes for maxDistance 5.
                offset.y = 0;
                if(offset.magnitude<=maxDistance)
                {
                    resultList.Add(targetList[i]);
                }
            }
            
            //返回
            return resultList;
        }
    }

    [ContextMenu("SearchChildrenTrashPointList")]
    public void SearchChildrenTrashPointList()
    {
        if(root==null)
        {
            return; 
        }

        // Results are appended to the existing list without clearing it, so running this twice
        // adds each point again.
        SearchChildrenTrashPointList(root,ref trashPointList);

    }

    public void SearchChildrenTrashPointList(Transform target,ref List<TrashMakerPoint> resultList)
    {
        
        for(int i=0;i<target.childCount;i++)
        {
            Transform tChild = target.GetChild(i);
            TrashMakerPoint tChildTMP = tChild.gameObject.GetComponent<TrashMakerPoint>();
            if(tChildTMP!=null)
            {
                // A point counts only when its direct parent's name contains parentKeyStr, and the
                // search does not descend below a child that holds a TrashMakerPoint, whether or
                // not it was added.
                if(target.name.Contains(parentKeyStr))
                {
                    resultList.Add(tChildTMP);
                }
            }
            else
            {
                SearchChildrenTrashPointList(tChild,ref resultList);
            }
        }
        

    }

    public List<ParkArea> RandomTrashFactoryParkArea(int count)
    {
        if (count<1|| trashFactoryParkAreaList.Count<1)
        { return null; }
        List<ParkArea> result = new List<ParkArea>();

        result.AddRange(trashFactoryParkAreaList);

        // Random entries are dropped until count remain, so the survivors keep their list order;
        // with 5 areas and count 2, three removals run, and a count at or above the list size
        // returns a full copy.
        while(result.Count>count)
        {
            result.RemoveAt(Random.Range(0,result.Count*100)%result.Count);
        }

        return result;
    }

    public Transform RandomCarStartPoint()
    {
        if(carStartPointsList.Count<1)
        {return null; }

        // Random.Range with ints excludes the upper bound, so the value lies in 0..n*100-1 and the
        // modulo maps it to a valid index; for n=3 that is 0..299 reduced to 0, 1 or 2.
        return carStartPointsList[Random.Range(0,carStartPointsList.Count*100)%carStartPointsList.Count];
    }

    public Vector3 GetGroundPositon(Vector3 position)
    {
        // Raises whatever SetGroundPosition.GetGroundPosition returns by groundOffset along world
        // up.
        return SetGroundPosition.GetGroundPosition(position,groundDetectDistance,groundLayer)+Vector3.up* groundOffset;
    }
}
