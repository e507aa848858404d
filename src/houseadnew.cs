/*
 * Shows a banner ad on a UI Image and decides whether it is visible. ShowAD runs from Awake or
 * Start depending on isStart. It starts the download, then hides the object (zero scale) based on
 * the SDK flag, a random chance and a saved per-key counter. loadbanner fills bannerurl and the
 * sprite, and OnClick needs bannerurl to fetch and open a link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class houseadnew : ZallalinComponent
{
    string bannerid = "UA-XXXXXXXX-X";
    string banneridIos = "UA-YYYYYYYY-Y";

    Texture2D bannerimg;
    string bannerurl;

    [Header("按概率出现:")]
    public float showChangce = 1.0f;

    [Header("按次数率出现:")]
    public int[] showCount = null;

    [Header("数据保存的key:")]
    public string saveKey = "Ad";

    /// <summary>
    /// When true, ShowAD waits for Start instead of running in Awake.
    /// </summary>
    public bool isStart=false;
    void Awake()
    {
        if (!isStart)
        {
            ShowAD();
        }
    }
    void Start()
    {
        if (isStart)
        {
            ShowAD();
        }
    }

    void ShowAD()
    {
        name = "housead";
        StartCoroutine(loadbanner());

        // The image stays transparent until loadbanner has a picture.
        gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 0);

        // This check does not return, so the chance and count checks below still run.
        if(!ZallalinSDK.Instance().isHouseadOpen)
        {
            transform.localScale = Vector3.zero;
        }

        if(Random.Range(0, 1.0f) > showChangce)
        {
            transform.localScale = Vector3.zero;
            return;
        }

        // Each showCount entry is how many calls stay hidden before one is shown; the index stays
        // on the last entry. With {2,3}, calls 1–2 hide, call 3 shows, then three hide and the
        // fourth shows.
        if(showCount.Length > 0)
        {
            int times = PlayerPrefs.GetInt(bannerid + saveKey + "Timse", 0);
            int showId = PlayerPrefs.GetInt(bannerid + saveKey + "Index", 0);
            if(times >= showCount[showId])
            {
                PlayerPrefs.SetInt(bannerid + saveKey + "Timse", 0);
                if(showCount.Length > (showId + 1))
                {
                    PlayerPrefs.SetInt(bannerid + saveKey + "Index", showId + 1);
                }
            }
            else
            {
                times++;
                PlayerPrefs.SetInt(bannerid + saveKey + "Timse",times);
                transform.localScale = Vector3.zero;
                return;
            }
        }
    }

    public void OnClick()
    {
        StartCoroutine(makeclick());
    }

    IEnumerator loadbanner()
    {
        string serviceUrl = "mads.adserver.example";
        print(" loadhttp://" + serviceUrl + "/md.request.php?s=" + bannerid + "&o=0000000000000000&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
        WWW www = new WWW("http://" + serviceUrl + "/md.request.php?s="+bannerid+"&o=0000000000000000&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
        yield return www;
        // The reply must split into at least three "-vg-" parts: index 1 is the click URL and
        // index 2 is the image URL.
        string[] arr = www.text.Split(new string[] { "-vg-" }, System.StringSplitOptions.None);
        if (arr.Length < 3)
        {
            yield break;
        }
        bannerurl = arr[1].ToString();
        www = new WWW(arr[2]);
        bannerimg = new Texture2D(300, 250, TextureFormat.RGB24,false);
        yield return www;
        www.LoadImageIntoTexture(bannerimg);
        gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        Sprite adsprite = Sprite.Create(www.texture, new Rect(0, 0, 300, 250), new Vector2(0.5f, 0.5f));
        GetComponent<Image>().sprite = adsprite;
    }

    /// <summary>
    /// Sets the scale from the SDK flag alone, so it can show an ad that the chance or count checks
    /// hid.
    /// </summary>
    public override void FreashData()
    {
        if (!ZallalinSDK.Instance().isHouseadOpen)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    IEnumerator makeclick()
    {
        // Clicks before a banner has loaded do nothing.
        if (bannerurl == null)
        {
            yield break;
        }
        WWW www=new WWW(bannerurl+"&givelink=1");
        yield return www;
        // The reply body itself is opened as the target URL.
        Application.OpenURL(www.text);
    }

    void OnDestroy()
    {
        print("bye ads");
    }
}
