/*
 * Applies the theme of the user's current scene. FreashScene looks up the nowScene key in game
 * data, stores its itemSkin in the static index, puts main textures loaded from Resources on six
 * materials and sets the intensity of the object named "Directional light". Awake resets the
 * static loadIndex and applies the theme once.
 */
using FluffyUnderware.Curvy;
using UnityEngine;

public class SceneChanger : MonoBehaviour
{
    public Material road;

    public Material cliff;

    public Material two;

    public Material ground;

    public Material bottom;

    public Material wheelDust;

    public GameDataEditor.GDESceneDataData data;

    /// <summary>
    /// Static, so every instance and caller shares one value.
    /// </summary>
    public static int index = 0;

    public static int loadIndex = 0;

    private void Awake()
    {
        loadIndex = 0;
        FreashScene();
    }

    [ContextMenu("FreashScene")]
    public void FreashScene()
    {
        GameDataEditor.DictionaryExtensions.TryGetCustom(Main.Sington().GetGameDate(),
            Main.Sington().GetUserData().nowScene, out data);

        index = data.itemSkin;

        //修改场景地图
        road.SetTexture("_MainTex", Resources.Load(data.roadTexture) as Texture);
        // These are material assets, so every renderer using them picks up the new texture.
        cliff.SetTexture("_MainTex", Resources.Load(data.cliffTexture) as Texture);
        two.SetTexture("_MainTex", Resources.Load(data.twoTexture) as Texture);
        ground.SetTexture("_MainTex", Resources.Load(data.groundTexture) as Texture);
        bottom.SetTexture("_MainTex", Resources.Load(data.bottomTexture) as Texture);
        wheelDust.SetTexture("_MainTex", Resources.Load(data.dustTexture) as Texture);

        GameObject.Find("Directional light").GetComponent<Light>().intensity = data.light;
    }

    [ContextMenu("SetNewScene")]
    public void SetNewScene()
    {
        // The viewImage value becomes the new nowScene key, and then the theme is applied again.
        Main.Sington().GetUserData().nowScene = data.viewImage;
        FreashScene();
    }
}
