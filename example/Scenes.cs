using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The game's scenes and prefabs, built as the Unity editor would have saved them.
// Each group lives in its own file (Scenes.<Group>.cs) and implements one of the partial methods below.
public static partial class Scenes
{
    public static void RegisterAll()
    {
        RegisterCover();
        RegisterLoading();
        RegisterGarage();
        RegisterIngame();
        RegisterHelp();
        RegisterCity();
        RegisterSceneSelect();
        RegisterWindows();
        RegisterPrefabs();
        RegisterShop();
        RegisterLevelWindow();
        RegisterTools();
    }

    static partial void RegisterCover();
    static partial void RegisterLoading();
    static partial void RegisterGarage();
    static partial void RegisterIngame();
    static partial void RegisterHelp();
    static partial void RegisterCity();
    static partial void RegisterSceneSelect();
    static partial void RegisterWindows();
    static partial void RegisterPrefabs();
    static partial void RegisterShop();
    static partial void RegisterLevelWindow();
    static partial void RegisterTools();

    public static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Ui(string name, Transform parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Img(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Image>();
    }

    // A Button as Unity's menu makes it (with its Image), its onClick wired to target.method.
    public static Button Btn(string name, Transform parent, Object target, string method)
    {
        var button = Img(name, parent).gameObject.AddComponent<Button>();
        if (target != null) button.onClick.AddPersistentListener(target, method);
        return button;
    }

    // A Toggle with its Image; isOn is set before onValueChanged is wired to target.method.
    public static Toggle Tgl(string name, Transform parent, Object target, string method, bool isOn = true)
    {
        var toggle = Img(name, parent).gameObject.AddComponent<Toggle>();
        toggle.isOn = isOn;
        if (target != null) toggle.onValueChanged.AddPersistentListener(target, method);
        return toggle;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }
}
