// Stand-in for the Master Audio plug-in: nothing is heard; played sounds, the playing playlist clip and the saved volumes are kept for reading back.
using System.Collections.Generic;
using UnityEngine;

public static class MasterAudio
{
    /// <summary>
    /// A music playlist: its clips in order and the index of the one playing.
    /// </summary>
    public class Playlist
    {
        public string playlistName;
        public List<string> clipNames = new List<string>();
        public int clipIndex;
    }

    /// <summary>
    /// The playlists the scene sets up (the host or a test adds them).
    /// </summary>
    public static List<Playlist> musicPlaylists = new List<Playlist>();

    /// <summary>
    /// Every sound played, in order.
    /// </summary>
    public static List<string> playedSounds = new List<string>();

    /// <summary>
    /// The playlist playing, or null while the music is stopped.
    /// </summary>
    public static Playlist currentPlaylist;

    public static void PlaySound(string soundGroupName)
    {
        playedSounds.Add(soundGroupName);
    }

    public static void StartPlaylist(string playlistName)
    {
        currentPlaylist = musicPlaylists.Find(p => p.playlistName == playlistName);
        if (currentPlaylist == null)
        {
            Debug.LogWarning("MasterAudio: no playlist named " + playlistName);
            return;
        }
        currentPlaylist.clipIndex = 0;
    }

    public static void TriggerNextPlaylistClip()
    {
        if (currentPlaylist != null && currentPlaylist.clipNames.Count > 0)
        {
            currentPlaylist.clipIndex = (currentPlaylist.clipIndex + 1) % currentPlaylist.clipNames.Count;
        }
    }

    public static void TriggerRandomPlaylistClip()
    {
        if (currentPlaylist != null && currentPlaylist.clipNames.Count > 0)
        {
            currentPlaylist.clipIndex = Random.Range(0, currentPlaylist.clipNames.Count);
        }
    }

    public static void StopAllPlaylists()
    {
        currentPlaylist = null;
    }

    public static void StopEverything()
    {
        StopAllPlaylists();
    }
}

/// <summary>
/// The player's mixer (sound) and music volumes, saved in PlayerPrefs; null until one is saved.
/// </summary>
public static class PersistentAudioSettings
{
    private const string MixerVolumeKey = "MasterAudio_MixerVolume";
    private const string MusicVolumeKey = "MasterAudio_MusicVolume";

    public static float? MixerVolume
    {
        get { return Load(MixerVolumeKey); }
        set { Save(MixerVolumeKey, value); }
    }

    public static float? MusicVolume
    {
        get { return Load(MusicVolumeKey); }
        set { Save(MusicVolumeKey, value); }
    }

    private static float? Load(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null;
    }

    private static void Save(string key, float? value)
    {
        if (value.HasValue)
        {
            PlayerPrefs.SetFloat(key, value.Value);
        }
        else
        {
            PlayerPrefs.DeleteKey(key);
        }
    }
}
