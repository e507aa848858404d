/*
 * Starts the MasterAudio playlist named MusicName 0.1 s after Start, when the playlist is not
 * playing or a different playlist is active.
 */
using UnityEngine;

public class BGMStayCtrl : MonoBehaviour
{
    public string MusicName = "Cover";
    void Start()
    {
        Invoke("PlayBGM", 0.1f);
    }

    void PlayBGM()
    {
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
    }

}
