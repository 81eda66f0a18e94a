using UnityEngine;

public class Ctrl : MonoBehaviour
{
    public Vector3 speed;
    public Vector3 target;

    // Use this for initialization
    void Start()
    {
        // Sets a one-time velocity of 10 along world X on start.
        GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
