/*
 * Engine sound for a VehicleController on the same GameObject, made from two looping AudioSources
 * added at Start: an idle source on lowClip and a running source on hightClip. While the throttle
 * axis is non-zero, the vehicle's speed cross-fades from idle to running and raises the running
 * pitch. Without throttle, the sound fades back to idle. Every volume change is limited to one
 * unit per second.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    public AudioClip lowClip;
    public AudioClip hightClip;
    public float motoPitch = 0.6f;
    public float maxPitch = 0.6f;
    AudioSource motoSound;
    AudioSource runSound;
    VehicleController car;
    float pitch;
    // Use this for initialization
    void Start()
    {
        motoSound = gameObject.AddComponent<AudioSource>();
        runSound = gameObject.AddComponent<AudioSource>();
        motoSound.clip = lowClip;
        runSound.clip = hightClip;
        runSound.spatialBlend = 0.5f;
        motoSound.spatialBlend = 0.5f;
        motoSound.loop = true;
        runSound.loop = true;
        motoSound.Play();
        runSound.Play();
        motoSound.pitch = motoPitch;
        car = GetComponent<VehicleController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis(car.ThrottleAxisName) != 0)
        {
            pitch = Mathf.MoveTowards(pitch, maxPitch, Time.deltaTime);
            // Speed × 0.1, capped at maxPitch. For example, 4 m/s gives 0.4, so with maxPitch 0.6
            // the running volume heads to 0.67 and the idle volume to 0.33.
            pitch = Mathf.Clamp(car.rigibody.velocity.magnitude * 0.1f, 0, maxPitch);
            runSound.volume = Mathf.MoveTowards(runSound.volume, pitch / maxPitch, Time.deltaTime);
            motoSound.volume = Mathf.MoveTowards(motoSound.volume, 1 - pitch / maxPitch, Time.deltaTime);
        }
        else
        {
            motoSound.volume = Mathf.MoveTowards(motoSound.volume, 1, Time.deltaTime);
            runSound.volume = Mathf.MoveTowards(runSound.volume, 0, Time.deltaTime);
            pitch = Mathf.MoveTowards(pitch, 0, Time.deltaTime);
        }
        runSound.pitch = pitch;
        // This runs after the fades, so while time is stopped both sources stay silent, and when
        // time resumes they fade up from zero.
        if (TimeManager.scale == 0)
        {
            runSound.volume = 0;
            motoSound.volume = 0;
        }
    }
}
