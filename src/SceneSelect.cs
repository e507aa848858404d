/*
 * Builds one button per "SceneData" key from game data and loads each key into its SceneButton. It
 * then subscribes to "FreashInfo" and posts "FreashSceneChoose"; FreashInfo shows the info text of
 * the sending button. OnBack and OnNext leave for the cover and garage scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneSelect : MonoBehaviour
{
    public LevelListMaker sceneCreator;

    public Text info;

    private void Start()
    {
        List<string> scenes = Main.Sington().GetKeysBySchema("SceneData");

        List<GameObject> objs = sceneCreator.MakeList(scenes.Count);

        // Indexes scenes by the same i, so MakeList must return no more items than there are keys.
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].GetComponent<SceneButton>().LoadData(scenes[i]);
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    void FreashInfo(NotificationCenter.Notification note)
    {
        // The sender must carry a SceneButton.
        info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
    }


    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }

    public void OnNext()
    {
        Loading.LoadScene("Garage", "Loading", false);
    }
}
