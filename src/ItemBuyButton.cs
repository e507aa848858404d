/*
 * Drives one entry of a garage item list for a paint, wheel or car. LoadData stores the record and
 * draws the locked or unlocked look. OnClick highlights this entry through datalist, then either
 * applies the item or starts a purchase. Cars change Garage.garage.nowCar and refresh the page.
 * Locked paints and wheels open a dialog whose BuyYes and WatchBuyOk callbacks unlock and apply
 * the item.
 */
using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;

public class ItemBuyButton : MonoBehaviour
{
    public ItemListCtrl datalist;

   
    /// <summary>
    /// Index of this entry in datalist.itemlist, also used as the car index for
    /// Garage.garage.nowCar.
    /// </summary>
    public int nowIndex;
    public Image SelectImage;

    public Image paintColor;

    public Image button;

    public Image carlock;
    public Text needmoney;


    public GameDataEditor.GDEItemData data;

    public ItemType type;
    


    public NewUnlockItem buyUnlcokButton;


    // Use this for initialization
    void Start()
    {

    }
    public void LoadData(GameDataEditor.GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }

    /// <summary>
    /// isSound reaches ChangeColor or ChangeWheel, and DefaultOnCilic passes false for the silent
    /// default pick. Clicking the already selected car falls through to ChangeData, which handles
    /// only paint and wheel.
    /// </summary>
    public void OnClick(bool isSound=true)
    {
        datalist.CheckSelect(this);
        if (data.isunlcok)
        {
            if(type==ItemType.car && datalist.NowItemIndex != nowIndex)
            {
                Garage.garage.nowCar = nowIndex;
                datalist.NowItemIndex = nowIndex;
                Garage.garage.FreashPage();
            }
            else
            {

                ChangeData(this,isSound);
            }
            buyUnlcokButton.HideButton();
        }
        else
        {
            if (type == ItemType.car && datalist.NowItemIndex != nowIndex)
            {
                Garage.garage.nowCar = nowIndex;
                datalist.NowItemIndex = nowIndex;
                Garage.garage.FreashPage();
                // The buy button gets the cash price, the current car's buy-it-now key and price,
                // and Garage.garage.BuyCar and BuySucceeded as its handlers.
                buyUnlcokButton.SetRealMoneyButton(data.money.ToString(), Garage.garage.GetNowCar().buyItNowKey, Garage.garage.GetNowCar().buyItNowPrice.ToString(), Garage.garage.BuyCar, ((ZallalinComponent)Garage.garage).BuySucceeded);
            }
            else
            {
                if (type == ItemType.paint)
                {
                    // BuyYes and WatchBuyOk are given by name, so these strings must follow any
                    // rename of those methods.
                    InfoWindowsCtrl.AddWatchADInfo(gameObject, "Do you wanna unlock this paint?", data.money.ToString(), "BuyYes", "WatchBuyOk", string.Empty);
                }
                if (type == ItemType.wheel)
                {
                    InfoWindowsCtrl.AddWatchADInfo(gameObject, "Do you wanna unlock this tyre?", data.money.ToString(), "BuyYes", "WatchBuyOk", string.Empty);
                }
            }
        }


    }

    /// <summary>
    /// Ends both purchase paths: it marks the record unlocked, redraws it, applies it with sound
    /// and hides the buy button.
    /// </summary>
    void WatchBuyOk()
    {

        data.isunlcok = true;
        SetUnLock();
        ChangeData(this,true);
        buyUnlcokButton.HideButton();
        MasterAudio.PlaySound("Buy");
    }
    void ChangeData(ItemBuyButton item,bool isSound)
    {

        if (type == ItemType.paint)
        {
            Garage.garage.ChangeColor(item,isSound);
        }
        if (type == ItemType.wheel)
        {
            Garage.garage.ChangeWheel(item, isSound);
        }
    }

    void BuyYes()
    {
        // An equal amount is enough, so 500 money buys a 500 item and leaves 0.
        if(Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            WatchBuyOk();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false);
        }
    }

    void GoShop()
    {
        GameWindowInterface.OpenWindow(GameWindow.Shop);
    }



    /// <summary>
    /// This enum is separate from ItemListCtrl.ItemType, which has the same names in another order,
    /// so values cannot be converted between them by number.
    /// </summary>
    public enum ItemType
    {
        wheel,
        paint,
        car
    }

    void SetLock()
    {
        // Multiplying a Color by 0.5 halves alpha too, so each branch resets a to 1. For example,
        // paint (1, 0.4, 0.2, 1) becomes (0.5, 0.2, 0.1, 1).
        Color lockc = data.paintcolor * 0.5f;
        
       
        if (type == ItemType.paint)
        {
            lockc.a = 1f;
            this.paintColor.color = lockc;
        }
        if (type == ItemType.wheel)
        {
            lockc = Color.white * 0.5f;
            lockc.a = 1f;
            paintColor.sprite = Resources.Load<Sprite>("Icon/"+data.icon);
            paintColor.color = lockc;
        }
        if (type == ItemType.car)
        {
            lockc = Color.white * 0.5f;
            lockc.a = 1f;   
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = lockc;
        }

        lockc = Color.white * 0.5f;
        lockc.a = 1f;
        this.button.color = lockc;


        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.money;
       
    }

    void SetUnLock()
    {
        
        if (type == ItemType.paint)
        {
            this.paintColor.color = data.paintcolor;
        }
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.car)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        this.button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }
}
