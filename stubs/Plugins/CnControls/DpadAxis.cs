// Stand-in for the CnControls d-pad button: holds its axis at AxisMultiplier while pressed.
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class DpadAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string AxisName = "Horizontal";
        public float AxisMultiplier = 1f;

        public void OnPointerDown(PointerEventData eventData)
        {
            CnInputManager.SetAxis(AxisName, AxisMultiplier);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CnInputManager.SetAxis(AxisName, 0f);
        }
    }
}
