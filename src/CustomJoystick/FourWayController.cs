/*
 * Moves this object in one of four directions picked from the on-screen joystick. Each frame it
 * reads the CnControls Horizontal and Vertical axes and snaps them to the nearest of forward,
 * back, right or left. It turns that direction into camera space, flattens it onto the ground
 * plane and moves the object at unit speed scaled by Time.deltaTime.
 */
using UnityEngine;
using CnControls;

namespace CustomJoystick
{
    public class FourWayController : MonoBehaviour
    {
        private Transform _mainCameraTransform;
        private Vector3[] directionalVectors = new Vector3[] 
        { 
            Vector3.forward, 
            Vector3.back, 
            Vector3.right, 
            Vector3.left 
        };

        private void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }
        
        private void Update() 
        {
            var joystickVector = new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
            // Input this close to zero counts as released. The limit is about 0.003 in magnitude,
            // since the check uses the squared length.
            if (joystickVector.sqrMagnitude < 0.00001f)
                return;

            // Keeps the candidate with the largest dot product, and only a strictly greater dot
            // replaces it, so on a tie the earlier axis wins. For joystick (0.6, 0, 0.8) the dots
            // are 0.8, -0.8, 0.6 and -0.6, so forward is chosen.
            Vector3 maxDotVector = directionalVectors[0];
            float maxDot = Vector3.Dot(joystickVector, maxDotVector);

            for (int i = 1; i < directionalVectors.Length; i++)
            {
                float dot = Vector3.Dot(joystickVector, directionalVectors[i]);
                if (dot > maxDot)
                {
                    maxDotVector = directionalVectors[i];
                    maxDot = dot;
                }
            }

            Vector3 direction = _mainCameraTransform.TransformDirection(maxDotVector);
            // Dropping y and renormalising keeps a tilted camera from pushing the object up or
            // down.
            direction.y = 0f;
            direction.Normalize();
            
            transform.position += direction * Time.deltaTime;
        }
    }
}
