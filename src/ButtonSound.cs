/*
 * Adds an AudioSource to this object at Start and loads it with the assigned click clip, with
 * looping off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//====================================
//UI所有按钮的声音 改脚本
//====================================
public class ButtonSound : MonoBehaviour, IEventSystemHandler, IPointerDownHandler
{
    public AudioClip click;

    AudioSource source;

    void Start()
    {
        // The source is created at runtime, so the object needs no AudioSource set up in the
        // editor.
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
