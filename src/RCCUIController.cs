/*
 * Turns a held press on a UI element into an input value from 0 to 1. Pointer down and up set the
 * pressing flag. Each frame, the value rises by sensitivity per second while pressed and falls
 * while released, clamped to 0..1. With the default of 3, a full rise takes about a third of a
 * second.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float input;
    bool pressing;
    public float sensitivity = 3f;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }

    void Update()
    {
        if (pressing)
            input += Time.deltaTime * sensitivity;
        else
            input -= Time.deltaTime * sensitivity;

        if (input < 0f)
            input = 0f;

        if (input > 1f)
            input = 1f;
    }
}
