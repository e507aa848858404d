// Stand-ins for two small plug-ins: Prefab Evolution's EvolvePrefab component and WelbeVel's Rateme handler.
using UnityEngine;

namespace PrefabEvolution
{
    public class EvolvePrefab : MonoBehaviour
    {
    }
}

namespace WelbeVel.Rateme
{
    public class RatemeHandler
    {
        const string GamePageUrl = "https://play.google.com/store/apps/details?id=com.example.partybus";

        public static RatemeHandler Instance { get; } = new RatemeHandler();

        public void ShowGamePage()
        {
            Application.OpenURL(GamePageUrl);
        }
    }
}
