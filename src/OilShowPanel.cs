/*
 * Redraws the fuel panel every frame from the OilAdder singleton, showing the percentage as text
 * and as a 0-1 bar fill; the "OnBuyOil" notification opens the "oilAddPanel" tween.
 */
using UnityEngine;
using UnityEngine.UI;
public class OilShowPanel : MonoBehaviour
{
	public Text pesentText;
	public Image pesentImage;
	public Text remainText;
	public GameObject button;
	// Use this for initialization
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
	}
	
	// Update is called once per frame
	void Update ()
	{
		FreshData ();
	}
	
	public void FreshData(){
		
		OilAdder.GetSington().SetTime(remainText,OilAdder.GetSington().remainAddoilTime);
		// The cast truncates, so 99.9 shows 99%.
		pesentText.text=((int)OilAdder.GetSington().OilPesent()).ToString()+"%";
		pesentImage.fillAmount=OilAdder.GetSington().OilPesent()/100;
	}
	
	public void OnBuyOil(){
		UITween.ShowTween("oilAddPanel");
	}
}
