/*
 * Tints the material with color, then scrolls its main texture sideways by speed per second,
 * resetting the offset to zero once it passes 1.
 */
using UnityEngine;

public class ParkTextrues : MonoBehaviour {

    public Color color;
    public Vector2 vec=Vector2.zero;
    public float speed=1;

    void Start () {
        GetComponent<Renderer>().material.SetColor("_TintColor", color);
	}

    void Update()
    {
        vec.x += speed * Time.deltaTime;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", vec);
        if (vec.x > 1)
        {
            vec.x = 0;
        }
    }
}
