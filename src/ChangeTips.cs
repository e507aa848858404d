/*
 * Rotates tip sprites on one Image, fading each new sprite in from fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ChangeTips : MonoBehaviour
{
	public string[] strs;
	public int nowIndex;
	public Image tipsImage;
	public Sprite[] tipsSprite;
	public float changetime=2f;
	// Use this for initialization
	void Start ()
	{
		nowIndex=Random.Range (0,strs.Length);
		Change ();
	}
	
	void Change ()
	{
		nowIndex++;
		if (nowIndex>=tipsSprite.Length)
		{
			nowIndex=0;
		}
		tipsImage.sprite=tipsSprite[nowIndex];
		// Change reschedules itself here, so tips keep cycling every changetime seconds with no
		// end.
		Invoke ("Change",changetime);
		tipsImage.color=new Color (tipsImage.color.r,tipsImage.color.g,tipsImage.color.b,0);
		tipsImage.DOFade (1f, 0.5f);
	}
}
