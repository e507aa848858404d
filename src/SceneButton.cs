/*
 * One scene-choice button: LoadData reads the scene record by key, loads its view image from
 * Resources and subscribes. A click stores the record key as the user's nowScene and posts
 * FreashSceneChoose. Every button then shows or hides its mark, and the chosen one posts
 * FreashInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class SceneButton : MonoBehaviour
{
    public GDESceneDataData data;

    public Image viewImage;

    public GameObject choosedImage;

    public void LoadData(string key)
    {
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        viewImage.sprite = Resources.Load<Sprite>(data.viewImage);
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
    }

    public void OnClick()
    {
        Main.Sington().GetUserData().nowScene = data.Key;
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    void FreashSceneChoose(NotificationCenter.Notification note)
    {
        bool choosed = Main.Sington().GetUserData().nowScene == data.Key;
        choosedImage.SetActive(choosed);
        if (choosed)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
        }
    }
}
