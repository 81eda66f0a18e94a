/*
 * Moves a UI RectTransform onto the on-screen marker of one mini-map point. Start finds the
 * scene's MiniMap and tracks once, and with alwayTrack, Update repeats this every frame. The
 * target point is chosen once and cached: a point of targetMapType whose GameObject name contains
 * keyWord, or any such point when keyWord is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPointTrack : MonoBehaviour
{
    public MiniMap sceneMiniMap;
    public string keyWord;
    public MiniMapPoint.MiniPointType targetMapType;
    public MiniMapPoint targetMiniMapPoint;

    public RectTransform currentTransform;
    public Vector3 targetPosition;
    public bool alwayTrack = false;



    // Use this for initialization
    void Start()
    {
        sceneMiniMap = FindObjectOfType<MiniMap>();
        TrackMapPoint();
    }

    // Update is called once per frame
    void Update()
    {
        if (alwayTrack)
        {
            TrackMapPoint();
        }
    }


    public void TrackMapPoint()
    {
        if (sceneMiniMap == null) {
            return;
        }
        if (targetMiniMapPoint == null) {
            for (int i = 0; i < sceneMiniMap.points.Count; i++)
            {
                if (sceneMiniMap.points[i].type == targetMapType)
                {
                    // The loop doesn't break, so when several points match, the last one wins.
                    if (string.IsNullOrEmpty(keyWord) || sceneMiniMap.points[i].gameObject.name.Contains (keyWord))
                    {
                        targetMiniMapPoint = sceneMiniMap.points[i];
                    }
                }
            }
        }

        if (targetMiniMapPoint != null) {
            targetPosition = targetMiniMapPoint.inMiniMapUI.rectTransform.position;
            // The object keeps its own z, so only x and y follow the marker.
            targetPosition.z = currentTransform.position.z;
            currentTransform.position = targetPosition;
        }
    }
}
