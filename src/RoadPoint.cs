/*
 * A chain marker linked through next that destroys its own object in Start. If it touches another
 * RoadPoint while it has no next, it takes that point's next and destroys that point.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
    void Start()
    {
       Destroy(gameObject); 
    }

	void LoadCar()
	{

	}

    // Update is called once per frame
    void Update ()
    {
    }

    void OnDrawGizmos()
    {
       
    }

    void OnTriggerEnter(Collider other)
    {
        if (next == null && other.GetComponent<RoadPoint>())
        {
            next = other.GetComponent<RoadPoint>().next;
            Destroy(other.gameObject);
        }
    }
}
