/*
 * Loads a scene by way of a loading scene. LoadScene keeps the target in a static field and opens
 * the loading scene, where Start begins the async load and Update copies its progress to value.
 * needLife with gamePP at 0 or less posts OnBuy instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public float value;

    static string targetScene;

    AsyncOperation operation;

    public static void LoadScene(string sceneName, string loadingSceneName, bool needLife)
    {
        if (needLife && Main.Sington().GetUserData().gamePP <= 0)
        {
            NotificationCenter.DefaultCenter.PostNotification(null, "OnBuy");
            return;
        }
        ChangeScene.lastSceneName = SceneManager.GetActiveScene().name;
        targetScene = sceneName;
        SceneManager.LoadScene(loadingSceneName);
    }

    void Start()
    {
        operation = SceneManager.LoadSceneAsync(targetScene);
    }

    void Update()
    {
        value = operation.progress;
    }
}
