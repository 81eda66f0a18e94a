/*
 * Extension helper that sets a component's world x position and keeps its current y and z.
 */
using UnityEngine;

public static class ZallalinComponentEx {

    //改变物体transform

    public static void SetPX(this ZallalinComponent t, float newX)
    {
        t.transform.position = new Vector3(newX, t.transform.position.y, t.transform.position.z);

    }
	
}
