/*
 * Shows garage badges when the user's money is enough to unlock a paint, unlock a wheel or upgrade
 * the current car. Update counts down freshLeftTime and calls FreshState, which rereads user data
 * and the garage's current car, sets each badge, and restarts the countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class GarageUnlockCheck : MonoBehaviour {
    public Garage targetGarage;
    public GameObject paintUnlockAvailable;
    public GameObject tyreUnlockAvailable;
    public GameObject upgradeAvailable;
    public float freshInterval = 0.2f;
    public float freshLeftTime = 0f;
    /// <summary>
    /// 小车游戏数据
    /// </summary>
    public GameDataEditor.GDEUserDataData userData;
    /// <summary>
    /// 刷新状态数据
    /// </summary>
    public GameDataEditor.GDECarData preCarData;
    public int preCoinCount = -1;
    public void FreshState() {
        freshLeftTime = freshInterval;
        userData = Main.Sington().GetUserData();
        preCarData = targetGarage.GetNowCar();
        preCoinCount = userData.money;
        // Every badge also requires the car itself to be unlocked.
        paintUnlockAvailable.SetActive(CheckItemUnlock(preCarData.paint_list,preCoinCount) && preCarData.isunlcok);
        tyreUnlockAvailable.SetActive(CheckItemUnlock(preCarData.wheel_list, preCoinCount) && preCarData.isunlcok);
        upgradeAvailable.SetActive(CheckUpgrade(preCarData, preCoinCount) && preCarData.isunlcok);
    }
    /// <summary>
    /// 检查是否能够升级
    /// </summary>
    /// <param name="targetCar"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    public bool CheckUpgrade(GameDataEditor.GDECarData targetCar,int coinCount)
    {
        bool bol = false;
        // Level 5 is treated as the highest; at level 3 with upDateMoney 500, 600 coins returns
        // true.
        if (targetCar.nowLevel != 5)
        {
            if(coinCount >= targetCar.upDateMoney)
            {
                bol = true;
            }
        }
        return bol;
    }
    /// <summary>
    /// 检查是否有物品能解锁
    /// </summary>
    /// <param name="itemList"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    bool CheckItemUnlock(List<GameDataEditor.GDEItemData> itemList, int coinCount) {
        bool bol = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            // Only locked items count; with locked items costing 300 and 800 and 500 coins, the
            // method returns true.
            if (!itemList[i].isunlcok)
            {
                if (coinCount >= itemList[i].money)
                {
                    bol = true;
                }
            }
        }
        return bol;
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // freshLeftTime starts at 0, so the first frame refreshes; FreshState resets it to
        // freshInterval, so the refresh repeats about every 0.2 s. A negative freshInterval stops
        // the cycle.
        if (freshLeftTime >= 0)
        {
            freshLeftTime -= Time.deltaTime;
            if (freshLeftTime <= 0f)
            {
                FreshState();
            }
        }
    }
}
