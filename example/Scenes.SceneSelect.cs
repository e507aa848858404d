using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

// "SceneSelect": the choice of scene skin. SceneSelect lists the data's SceneData records through LevelListMaker
// (one SceneButton each); a preview of the road, cliffs and ground whose shared materials and light SceneChanger
// sets from the user's current scene. The skins' textures are registered under their data paths. SceneSkin is the
// SceneChanger that the played scenes (the level and the city) carry too.
public static partial class Scenes
{
    static partial void RegisterSceneSelect()
    {
        EngineHost.RegisterScene("SceneSelect", BuildSceneSelect);
        foreach (string key in Main.Sington().GetKeysBySchema("SceneData"))
        {
            Main.Sington().GetGameDate().TryGetCustom(key, out GDESceneDataData scene);
            foreach (string path in new[] { scene.roadTexture, scene.cliffTexture, scene.twoTexture, scene.groundTexture, scene.bottomTexture, scene.dustTexture })
                EngineHost.RegisterAsset(path, new Texture2D { name = path });
        }
    }

    static void BuildSceneSelect()
    {
        GameObject canvas = Ui("Canvas", null);
        SceneSelect select = Add<SceneSelect>(canvas);
        select.info = Label("Info", canvas.transform);

        GameObject list = Ui("List", canvas.transform);
        LevelListMaker maker = Add<LevelListMaker>(list);
        select.sceneCreator = maker;
        Button template = Btn("Scene", list.transform, null, null);
        SceneButton sceneButton = Add<SceneButton>(template.gameObject);
        template.onClick.AddPersistentListener(sceneButton, "OnClick");
        sceneButton.viewImage = template.GetComponent<Image>();
        sceneButton.choosedImage = Img("Chosen", template.transform).gameObject;
        template.gameObject.SetActive(false);
        maker.template = template.gameObject;

        Btn("Back", canvas.transform, select, "OnBack");
        Btn("Next", canvas.transform, select, "OnNext");

        // The preview ground; SceneChanger finds the light by its name.
        GameObject preview = Obj("Preview");
        SceneSkin(preview);
        Light light = Add<Light>(Obj("Directional light"));
        light.type = LightType.Directional;
    }

    // SceneChanger with the skin's materials: the project's material assets, shared by every scene that uses them.
    static SceneChanger SceneSkin(GameObject go)
    {
        SceneChanger changer = Add<SceneChanger>(go);
        changer.road = Resources.Load<Material>("Materials/Road");
        changer.cliff = Resources.Load<Material>("Materials/Cliff");
        changer.two = Resources.Load<Material>("Materials/Two");
        changer.ground = Resources.Load<Material>("Materials/Ground");
        changer.bottom = Resources.Load<Material>("Materials/Bottom");
        changer.wheelDust = Resources.Load<Material>("Materials/WheelDust");
        return changer;
    }
}
