/*
 * Shows lives as a row of cell images plus a refill countdown, refreshed every frame. Each frame
 * compares the enabled cell count with "playerLife" in PlayerPrefs and moves one cell toward it,
 * so a jump of several lives plays out over several frames, each step posting "CheckBuyState". The
 * "OnBuy" notification spawns the "PPAddCanvas" prefab.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
public class LifeSlider : MonoBehaviour {
	public Image[] cells;
	public Text timeText;
	public void Start(){
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBuy");
		// Makes the lives keeper, which seeds "playerLife" on the first start.
		PPAdder.GetSington();
		
		// A stored flag of 1 adds ten lives through PPAdder each time Start runs.
		if(PlayerPrefs.GetInt("RealMoneyBuyPP")==1){
			PPAdder.GetSington().AddPlayerLife(10);
		}
	}
	void Update()
	{
		FreshTime();
	}
	public void FreshTime(){
		SetPesent(PlayerPrefs.GetInt ("playerLife"));
		// The countdown shows only while gamePP is below maxPP; otherwise the text stays 00:00.
		if(Main.Sington().GetUserData().gamePP<Main.Sington().GetUserData().maxPP){
			SetTime(timeText,PPAdder.GetSington().nowLifeWaitTime);
		}else{
			timeText.text="00:00";
		}
	}
	
	public void OnBuy(){
		Instantiate(Resources.Load("PPAddCanvas"));	
	}	
	int oldLifeNumber;
	public void SetPesent(int lifeCount){
		oldLifeNumber=0;
		for(int i=0;i<cells.Length;i++){
			if(cells[i].enabled){
				oldLifeNumber++;
			}
		}
		
		if(oldLifeNumber<lifeCount){
			AddLife(1);
		}else if(oldLifeNumber>lifeCount){
			AddLife(-1);
		}

	}
	
	Image nowCell;
	bool changePesent=true;
	public void AddLife(int Add){
		for(int i=0;i<cells.Length;i++){
			if(Add==1 ){
				if(!cells[i].enabled){
					cells[i].enabled=true;
					cells[i].transform.DOScale(new Vector3(1,1,1),1f);
					NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyState");
					break;
				}
			}else if(Add==-1){
				// Removal turns off the last cell if it is on, otherwise the cell before the first
				// disabled one; e.g. with 5 cells and cells 0-2 on, i=3 is off, so cell 2 goes.
				if(cells[cells.Length-1].enabled==true){
					cells[cells.Length-1].transform.DOScale(new Vector3(0,0,0),1f);
					cells[cells.Length-1].enabled=false;
					NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyState");
					break;
				}else{
					if(cells[i].enabled==false){
						if(i-1>=0){
							cells[i-1].transform.DOScale(new Vector3(0,0,0),1f);
							cells[i-1].enabled=false;
							NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyState");
							break;
						}
					}
				}	
			}
		}
	}
	
	private void SetTime(Text text,float time){
		
		// Under an hour shows mm:ss, e.g. 125 seconds gives 02:05; from an hour up the TimeSpan
		// gives hh:mm:ss.
		if(time<3600){
			int m= (int)(time/60);
			int s=(int)(time-m*60);
			text.text=m.ToString("00")+":"+s.ToString("00");
		}else{
			TimeSpan t = TimeSpan.FromSeconds( time );
			
			text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 
			                              t.Hours, 
			                              t.Minutes, 
			                              t.Seconds);
		}
	}
	
}
