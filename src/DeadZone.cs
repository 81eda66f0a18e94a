/*
 * Shows this trigger volume as a colored box in the editor, and calls CarDead on the game rule
 * whenever an object named ParkCube enters or leaves it.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
    public Color color;



    private void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.CarDead();
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.CarDead();
        }
    }
}
