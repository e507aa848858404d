/*
 * Shows queued hint messages one at a time in a child Text with a UITween. ShowHit appends a
 * message and its duration to two parallel static lists shared by every instance. FixedUpdate
 * polls the queue; each hint stays for its duration, then hides, and 0.5 s later is removed from
 * the head of both lists, which frees the display for the next one.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class FreeModHit : MonoBehaviour {

    private static List<string> showinfos = new List<string>();
    private static List<float> showtime = new List<float>();

    private float nowtime;

    public string info = "";

    public static void ShowHit(string info, float duration = 2)
    {
        // A message that is already queued or on screen is dropped, together with its duration.
        if (!showinfos.Contains(info))
        {
            showinfos.Add(info);
            showtime.Add(duration);
        }
    }

    public static void ClearHit()
    {
        showtime.Clear();
        showinfos.Clear();

    }

    private UITween showanim;
    private bool isShowing;

    Text showtext;

	// Use this for initialization
	void Start () {
        // Clears the shared queue, so hints posted before this component starts are discarded.
        ClearHit();
        showtext = this.GetComponentInChildren<Text>();
        showanim = showtext.GetComponent<UITween>();
        showanim.SetShow();
	}
	
	void FixedUpdate () {
        if (Time.frameCount % 5 == 0)
        {
            if (!isShowing)
            {
                if (showinfos.Count > 0)
                {
                    StartShowHit();
                }
            }
        }
	}

    void StartShowHit()
    {

        isShowing = true;
        info =    showinfos[0];

        nowtime = showtime[0];

        showtext.text = info;
        showanim.Show();
        DOVirtual.DelayedCall(nowtime, () =>
        {
            HideHit();
        });

    }

    void HideHit()
    {
        showanim.Hide();
        DOVirtual.DelayedCall(0.5f, () =>
        {
            RecoverHit();
        });
    }

    void RecoverHit()
    {
        showinfos.Remove(showinfos[0]);
        showtime.Remove(showtime[0]);
        isShowing = false;
    }

}
