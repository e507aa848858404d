/*
 * Fades a sprite's alpha toward 1 while throttle is held together with steering toward this
 * light's side, or while Jump is held, and toward 0 otherwise. isRight selects positive Horizontal
 * input, the other side negative. Each frame the alpha moves 5 times deltaTime of the remaining
 * gap, about 8% at 60 fps.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BackLight : MonoBehaviour
{
    SpriteRenderer sprender;
    public bool isRight = false;
    void Start()
    {
        sprender = GetComponent<SpriteRenderer>();
    }


    void Update()
    {
        // Steering counts only with nonzero Vertical input; the early returns skip the Jump check
        // and the fade-out.
        if (CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            if (isRight)
            {
                if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
                {
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
                    return;
                }
            }
            else
            {
                if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
                {
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
                    return;
                }
            }
        }
        if(CrossPlatformInputManager.GetButton("Jump"))
        {
            sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1, 5 * Time.deltaTime));
        }else
        {
            sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 0, 5 * Time.deltaTime));
        }


    }
}
