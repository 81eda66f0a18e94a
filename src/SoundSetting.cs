/*
 * Binds two toggles to the persistent volumes. On start, a toggle whose volume is exactly zero is
 * switched off, and toggling sets its volume to 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 声音设置类
/// </summary>
public class SoundSetting : MonoBehaviour
{
    public Toggle music, sound;
    void Start()
    {
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
    }

    public void OnSound(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if (ison)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
    }
}
