/*
 * Half a second after Start, compares ChangeScene.lastSceneName, the previous scene's name, with
 * each entry of loadAdSceneNames.
 */
using UnityEngine;

public class LoadAD : MonoBehaviour
{

    public string[] loadAdSceneNames;
    // Use this for initialization
    void Start()
    {
        Invoke("LoadAd", 0.5f);
    }
    void LoadAd()
    {
        for (int i = 0; i < loadAdSceneNames.Length; i++)
        {
            if (ChangeScene.lastSceneName==loadAdSceneNames[i])
            {
            }
        }

    }
}
