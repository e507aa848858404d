// Replacement for Master Audio 3.x (Dark Tonic): the sound groups asked for are printed, playlists keep their state.
using UnityEngine;

public class PlaylistController
{
    public enum PlaylistStates { Stopped, Playing }

    public string PlaylistName { get; internal set; }
    public PlaylistStates PlaylistState { get; internal set; }
}

public class MasterAudio
{
    static PlaylistController playlistController;

    public static PlaylistController OnlyPlaylistController
    {
        get { return playlistController ?? (playlistController = new PlaylistController()); }
    }

    /// <summary>
    /// Only prints the group name and ignores the other arguments, where Master Audio plays a
    /// variation of that sound group.
    /// </summary>
    public static void PlaySound(string sType, float volumePercentage = 1, float? pitch = null, float delaySoundTime = 0, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
    {
        EngineHost.Print("[sound] " + sType);
    }

    public static void PlaySound3DAndForget(string sType)
    {
        EngineHost.Print("[sound] " + sType);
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
