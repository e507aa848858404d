// Replacement for Master Audio 3.x (Dark Tonic): sound groups are recorded and printed, playlists keep their state.
using System.Collections.Generic;
using UnityEngine;

public class PlaySoundResult
{
    public bool SoundPlayed;
}

public class PlaylistController
{
    public enum PlaylistStates { NotInScene, Stopped, Playing, Paused, Crossfading }

    public string PlaylistName { get; internal set; }
    public PlaylistStates PlaylistState { get; internal set; } = PlaylistStates.Stopped;
}

public class MasterAudio
{
    public static List<string> Played = new List<string>();
    static PlaylistController playlistController;

    public static PlaylistController OnlyPlaylistController
    {
        get { return playlistController ?? (playlistController = new PlaylistController()); }
    }

    public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
    {
        Record(sType);
        return new PlaySoundResult { SoundPlayed = true };
    }

    public static bool PlaySound3DAndForget(string sType, Transform sourceTrans = null, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null)
    {
        Record(sType);
        return true;
    }

    public static void StopAllOfSound(string sType)
    {
        EngineHost.Print("[sound] stop " + sType);
    }

    public static void StartPlaylist(string playlistName)
    {
        OnlyPlaylistController.PlaylistName = playlistName;
        OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
        EngineHost.Print("[music] " + playlistName);
    }

    static void Record(string group)
    {
        Played.Add(group);
        EngineHost.Print("[sound] " + group);
    }
}

public static class PersistentAudioSettings
{
    public static float? MixerVolume
    {
        get { return Get("MA_mixerVolume"); }
        set { Set("MA_mixerVolume", value); }
    }

    public static float? MusicVolume
    {
        get { return Get("MA_musicVolume"); }
        set { Set("MA_musicVolume", value); }
    }

    static float? Get(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null;
    }

    static void Set(string key, float? value)
    {
        if (value.HasValue)
            PlayerPrefs.SetFloat(key, value.Value);
        else
            PlayerPrefs.DeleteKey(key);
    }
}
