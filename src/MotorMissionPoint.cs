/*
 * Routes both gizmo callbacks into one DrawGizmos with a selected flag. DrawGizmos has an empty
 * body, so nothing is drawn.
 */
using UnityEngine;

public class MotorMissionPoint : MonoBehaviour
{

    void OnDrawGizmos()
    {
        DrawGizmos(false);
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmos(true);
    }

    void DrawGizmos(bool selected)
    {
    }
}
