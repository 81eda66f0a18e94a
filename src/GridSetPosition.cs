/*
 * Lays out the children on a grid from the context menu: columns along x, rows along z, and a new
 * layer along y after every rowCount*columnCount children.
 */
using UnityEngine;

public class GridSetPosition : MonoBehaviour {
    public Vector3 offset = new Vector3(10,0,10);
    public int columnCount=5;
    public int rowCount = 5;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    [ContextMenu("SortPosition")]
    public void SortPosition ()
    {
        Vector3 targetPosition = Vector3.zero;
        for (int x = 0; x < transform.childCount ; x++)
        {
            // With 5 columns, 5 rows and offset (10,0,10), child 13 gets column 13%5=3, layer
            // 13/25=0 and row (13%25)/5=2, which gives local position (30,0,20).
            targetPosition = new Vector3(offset.x * (x % columnCount ), 
                                         offset.y *(x /(rowCount*columnCount)), 
                                         offset.z *(((x % (rowCount*columnCount))/columnCount)));
            transform.GetChild(x).localPosition = targetPosition;
        }
    }
}
