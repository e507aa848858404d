/*
 * Drives a settings panel with sound and music toggles. Start reads the stored mixer and music
 * volumes and treats 0 as off. Each toggle flips its flag, writes volume 1 or 0 back to
 * PersistentAudioSettings and refreshes the on/off icons. OpenSetting shows or hides the "Setting"
 * tween group and mirrors the state arrow.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



public class EasySetting : MonoBehaviour {

    public bool isHide;


    public bool music = true;
    public bool sound = true;

    public GameObject musicOn;
    public GameObject musicOff;

    public GameObject soundOn;
    public GameObject soundOff;


    public RectTransform buttonShowState;

    public bool isActivate = false;

    public void OpenSetting()
    {
        isActivate = !isActivate;

        if (isActivate)
        {
            buttonShowState.localScale = new Vector3(1, 1, 1);
            UITween.ShowTween("Setting");
        }else
        {
            UITween.HideTween("Setting");

            // An x scale of -1 mirrors the state indicator horizontally while the panel is closed.
            buttonShowState.localScale = new Vector3(-1, 1, 1);
        }
    }

    void Start() {
        // Any nonzero stored volume, such as 0.5, leaves the flag on.
        if (PersistentAudioSettings.MixerVolume == 0)
        {
            sound = false;
        }

        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music = false;
        }
        FreashMusicImage();
        FreashSoundImage();
    }

    private void FreashMusicImage()
    {

        // Icons are swapped only when isHide is set; otherwise the flags and volumes still change
        // but the images stay as they are.
        if (isHide)
        {
            if (musicOff)
            {
                musicOff.gameObject.SetActive(!music);
            }

            if (musicOn)
            {
                musicOn.gameObject.SetActive(music);
            }

        }

    }

    private void FreashSoundImage()
    {
        if (isHide)
        {
            if (soundOff)
            {
                soundOff.gameObject.SetActive(!sound);
            }

            if (soundOn)
            {
                soundOn.gameObject.SetActive(sound);
            }
        }
    }
    public void OnSound()
    {
        sound = !sound;
        if (sound)
        {
            PersistentAudioSettings.MixerVolume = 1;
        }else
        {
            PersistentAudioSettings.MixerVolume = 0;
        }

        FreashSoundImage();
    }

    public void OnMusic()
    {
        music = !music;
        if (music)
        {
            PersistentAudioSettings.MusicVolume = 1;
        }else
        {
            PersistentAudioSettings.MusicVolume = 0;
        }
        FreashMusicImage();
    }
}
