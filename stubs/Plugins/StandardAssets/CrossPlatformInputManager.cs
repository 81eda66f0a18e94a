// Stand-in for the standard-assets CrossPlatformInputManager: reads the engine's Input axes and buttons.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }

        public static bool GetButton(string name)
        {
            return Input.GetButton(name);
        }
    }
}
