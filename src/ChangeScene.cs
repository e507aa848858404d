/*
 * Records the active scene's name, then loads the named scene after time seconds through a DOTween
 * delayed call.
 */
using UnityEngine.SceneManagement;
using DG.Tweening;

public static class ChangeScene
{
    public static string lastSceneName;

    public static void StartChange(string sceneName, float time)
    {
        lastSceneName = SceneManager.GetActiveScene().name;
        DOVirtual.DelayedCall(time, () => SceneManager.LoadScene(sceneName));
    }
}
