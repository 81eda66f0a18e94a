// Stand-in for the CnControls input manager: the engine's Input axes and buttons, with on-screen controls' axes taking precedence.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        private static Dictionary<string, float> virtualAxes = new Dictionary<string, float>();

        /// <summary>
        /// An on-screen control's value for the axis while it is not zero, else the engine's Input axis.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            if (virtualAxes.TryGetValue(axisName, out value) && value != 0f)
            {
                return value;
            }
            return Input.GetAxis(axisName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Input.GetButtonDown(buttonName);
        }

        internal static void SetAxis(string axisName, float value)
        {
            virtualAxes[axisName] = value;
        }
    }
}
