/*
 * Tests for the scene-select screen, where the player picks one of four scene skins. A tap updates
 * the info text, the current scene in the user data and the Chosen marker. The Preview object's
 * SceneChanger then applies that skin's textures and light. The choice is saved, so after a
 * restart the screen and the ingame level both come up with it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scene choice: the scene skins of the data.
public class SceneChoiceTests
{
    /// <summary>
    /// The Info text under Canvas describes the scene that is currently selected.
    /// </summary>
    static string Info(TestGame g) => g.Find("Canvas/Info").GetComponent<Text>().text;

    /// <summary>
    /// The SceneChanger on the Preview object holds the road, dust and ground materials that the
    /// skin changes.
    /// </summary>
    static SceneChanger Changer(TestGame g) => g.Find("Preview").GetComponent<SceneChanger>();

    [Fact]
    public void ATapShowsTheSceneAndMakesItCurrent_NextGoesToTheGarage_BackToTheCover()
    {
        var g = new TestGame();
        g.Run("load SceneSelect", "frames 1");
        // There are exactly four entries, Scene1 to Scene4.
        for (int i = 1; i <= 4; i++) Assert.NotNull(g.Find("Canvas/List/Scene" + i));
        Assert.Null(g.Find("Canvas/List/Scene5"));
        Assert.Equal("scene3", g.Find("Canvas/List/Scene3").GetComponent<Image>().sprite.name);
        // With no saved choice, scene 1 is current: its description shows and it carries the
        // Chosen marker.
        Assert.Equal("Sunny city: bright roads and green hills.", Info(g));
        Assert.NotNull(g.Find("Canvas/List/Scene1/Chosen"));

        // A tap moves the Chosen marker from Scene1 to Scene3 and stores "scene3" as the current
        // scene.
        g.Run("click Canvas/List/Scene3");
        Assert.Equal("Snow valley: white roads under a pale sky.", Info(g));
        Assert.Equal("scene3", g.User.nowScene);
        Assert.Null(g.Find("Canvas/List/Scene1/Chosen"));
        Assert.NotNull(g.Find("Canvas/List/Scene3/Chosen"));

        // FreashScene loads the scene's textures into the materials and sets the light intensity.
        g.Run("call Preview SceneChanger.FreashScene");
        Assert.Equal("SceneTex/scene3_road", Changer(g).road.mainTexture.name);
        Assert.Equal("SceneTex/scene3_dust", Changer(g).wheelDust.mainTexture.name);
        Assert.Equal(0.9f, g.Find("Directional light").GetComponent<Light>().intensity);
        // The index is zero-based, so scene3 gives 2.
        Assert.Equal(2, SceneChanger.index);

        // Next goes through Loading and reaches the Garage within six frames.
        g.Run("click Canvas/Next", "frames 1");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        g.Run("frames 6");
        Assert.Equal("Garage", SceneManager.GetActiveScene().name);

        // Back returns to the Cover within 2.1 seconds.
        g.Run("load SceneSelect", "click Canvas/Back", "wait 2.1");
        Assert.Equal("Cover", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheChosenSceneIsKeptAndAppliedWhenItsSceneLoads()
    {
        var g = new TestGame();
        g.Run("load SceneSelect", "frames 1", "click Canvas/List/Scene2");

        // The restart keeps the prefs, so the Scene2 tap survives it.
        g.Restart();
        g.Run("load SceneSelect", "frames 1");
        Assert.Equal("Desert town: sand, rock and dust.", Info(g));
        Assert.NotNull(g.Find("Canvas/List/Scene2/Chosen"));
        Assert.Null(g.Find("Canvas/List/Scene1/Chosen"));
        Assert.Equal("SceneTex/scene2_ground", Changer(g).ground.mainTexture.name);
        Assert.Equal(1.2f, g.Find("Directional light").GetComponent<Light>().intensity);

        // The ingame scene applies the same skin to its road material and light as the preview
        // did.
        g.Run("load ingame", "frames 1");
        Assert.Equal("SceneTex/scene2_road", g.Find("Level/Road").GetComponent<MeshRenderer>().sharedMaterials[0].mainTexture.name);
        Assert.Equal(1.2f, g.Find("Directional light").GetComponent<Light>().intensity);
    }
}
