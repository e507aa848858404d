/*
 * Switches the Image on this object between two sprites, one public method per state, looking the
 * Image up on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickChangeSprite : MonoBehaviour
{
    public Sprite activateSprite;
    public Sprite noActivateSprite;

    public void ActivateState()
    {
        GetComponent<Image>().sprite = activateSprite;
    }

    public void NoActivateState()
    {
        GetComponent<Image>().sprite = noActivateSprite;
    }
}
