/*
 * Shows one level button on the level map with its number, lock state and earned stars. Icons
 * deselect one another through NotificationCenter. Each icon registers for SetUnChoosed at Start.
 * A click on an unlocked icon posts that notification, chooses itself, stores its level as
 * nowlevel and loads the ingame scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelIcon : MonoBehaviour
{
    public Text levelText;

    public GameObject lockimage;

    public int level;

    public int starCount;

    public bool islock;

    public Transform starImage;

    public Image star_Main;
    public Image star_Task1;
    public Image star_Task2;
    public bool haveGetMainStar;
    public bool haveGetTask1Star;
    public bool haveGetTask2Star;
    public Sprite[] starSprites;

    public GameObject choosedImage;


    public Sprite choosedbgSprite;
    public Sprite nomalbgSprite;
    public Image bgImage;
    bool choosed;

    public Image[] Stars;

    void Start()
    {
        SetUnChoosed();
        NotificationCenter.DefaultCenter.AddObserver(this, "SetUnChoosed");
    }

    public void SetLock()
    {
        islock = true;
        lockimage.SetActive(true);
        GetComponent<Image>().enabled = false;
        // Scaling to zero hides the whole star group without deactivating it.
        starImage.transform.localScale = Vector3.zero;
        levelText.enabled = false;
    }
    public void SetUnLock()
    {
        islock = false;
        GetComponent<Image>().enabled = true;
        lockimage.SetActive(false);
        starImage.transform.localScale = Vector3.one;
        levelText.enabled = true;
        levelText.text = "" + level;

        // Shows min(starCount, 3) stars, so 5 shows all three and 0 or less shows none. Stars must
        // have at least three elements.
        if (starCount <= 0)
        {
            Stars[0].enabled = false;
            Stars[1].enabled = false;
            Stars[2].enabled = false;
        }
        else
        {
            if (starCount == 1)
            {
                Stars[0].enabled = true;
                Stars[1].enabled = false;
                Stars[2].enabled = false;
            }
            else if (starCount == 2)
            {
                Stars[0].enabled = true;
                Stars[1].enabled = true;
                Stars[2].enabled = false;
            }
            else
            {
                Stars[0].enabled = true;
                Stars[1].enabled = true;
                Stars[2].enabled = true;
            }
        }


    }

    public bool isCompleted = true;


    /// <summary>
    /// Only the background sprite and the choosed flag change here.
    /// </summary>
    public void SetChoosed()
    {
        bgImage.sprite = choosedbgSprite;
        choosed = true;
    }
    public void SetUnChoosed()
    {
        bgImage.sprite = nomalbgSprite;
        choosed = false;
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("Menu_Click01");
        // Locked icons only play the click sound.
        if (!islock)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "SetUnChoosed");
            SetChoosed();
            Main.Sington().GetUserData().nowlevel = level;
            Loading.LoadScene("ingame", "Loading", true);
        }
    }
}
