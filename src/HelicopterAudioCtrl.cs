/*
 * Plays one looping clip, added at Start with pitch and volume at zero, for the Helicopter on the
 * same GameObject. Each frame both pitch and volume are set to 1.2 × powerValue, clamped to 0–1.
 * For example, power 0.5 gives 0.6, and power reaches full from about 0.83. The sound is muted
 * while TimeManager.scale is 0.
 */
using UnityEngine;

public class HelicopterAudioCtrl : MonoBehaviour
{
    public AudioClip audioClip;
    public float effect3D = 0.1f;
    AudioSource audioSound;
    Helicopter helicopter;
    void Start()
    {
        helicopter = GetComponent<Helicopter>();
        audioSound = gameObject.AddComponent<AudioSource>();
        audioSound.clip = audioClip;
        audioSound.volume = 0;
        audioSound.pitch = 0;
        audioSound.loop = true;
        audioSound.spatialBlend = effect3D;
        audioSound.Play();
    }

    // Update is called once per frame
    void Update()
    {
        audioSound.pitch = Mathf.Clamp01(helicopter.powerValue * 1.2f);
        audioSound.volume = Mathf.Clamp01(helicopter.powerValue * 1.2f);
        if (TimeManager.scale == 0)
        {
            audioSound.volume = 0;
        }
    }
}
