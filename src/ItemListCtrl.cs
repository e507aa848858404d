/*
 * Builds and refreshes a row or column of ItemBuyButton entries cloned from a hidden template
 * under plane. The first CreatList call makes one clone per record and sets isFreash, and later
 * calls only reload data into the existing entries. Cars go through CreateCarList, which turns car
 * records into item records first. CheckSelect keeps exactly one highlight, and NowItemIndex holds
 * the selected car index that ItemBuyButton compares against.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemListCtrl : MonoBehaviour
{

    public RectTransform plane;
    public GameObject copyobj;
    private Vector2 startpos;
    public Vector2 offectDistance;
    public List<GameObject> list = new List<GameObject>();

    /// <summary>
    /// -1 means nothing selected yet.
    /// </summary>
    public int NowItemIndex=-1;

    public bool isScroll;
    public ItemType itemType;

    public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();

    public bool isFreash;
    // Use this for initialization
    void Start()
    {
        // Only the template is hidden here; CreatList activates each clone explicitly.
        copyobj.SetActive(false);
    }

    public void DefaultOnCilic(int index)
    {
        itemlist[index].OnClick(false);
    }
    /// <summary>
    /// Matches by Key. If no entry matches, index stays 0 and the first entry is clicked.
    /// </summary>
    public void DefaultOnCilic(GameDataEditor.GDEItemData item)
    {
        int index = 0;
        for(int i=0;i<itemlist.Count;i++)
        {
            if(itemlist[i].data.Key==item.Key)
            {
                index = i;
                break;
            }
        }
        Debug.Log("当前选择道具"+itemType.ToString()+"-"+index);
        DefaultOnCilic(index);
    }


    public enum ItemType
    {
        paint,
        wheel,
        car
    }

    public void CreatList(List<GameDataEditor.GDEItemData> datas)
    {
        if(isFreash)
        {
            FreashData(datas);
            return;
        }
        Debug.Log(transform.name + "创建列表:" + itemType.ToString());
        list = new List<GameObject>();
        startpos = copyobj.GetComponent<RectTransform>().anchoredPosition;

        if(isScroll)
        {
            // Content height is the count times the step, so 6 items with offectDistance.y of -90
            // give 540. The width is fixed at 140.
            plane.sizeDelta = new Vector2(140f, datas.Count * Mathf.Abs(offectDistance.y));
            plane.GetComponent<Image>().enabled = false;
        }

        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = GameObject.Instantiate(copyobj);
            go.transform.SetParent(plane);
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.name = "ItemListInfo_["+i+"]";
            // Entry i sits i steps from the template, so a start of (0, 0) with a step of (0, -90)
            // puts entry 2 at (0, -180).
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(startpos.x + i * offectDistance.x, startpos.y + i * offectDistance.y);

            ItemBuyButton controller = go.GetComponent<ItemBuyButton>();
            controller.nowIndex = i;
            list.Add(go);
            itemlist.Add(controller);
            controller.LoadData(datas[i]);
        }
        isFreash = true;
    }
    public void FreashData(List<GameDataEditor.GDEItemData> datas)
    {
        isFreash = true;
        for (int i = 0; i < itemlist.Count; i++)
        {
            // A car with fewer items than the list was built for hides the rest.
            itemlist[i].gameObject.SetActive(i < datas.Count);
            // Records past itemlist.Count get no entry, because no new clones are made here.
            if (i < datas.Count) itemlist[i].LoadData(datas[i]);
        }
    }

    public void CreateCarList(List<GameDataEditor.GDECarData> datas,int index=0)
    {
        if (isFreash)
        {
            FreashCarData();
            return;
        }
        List<GameDataEditor.GDEItemData> itemlists = new List<GameDataEditor.GDEItemData>();
        for(int i=0;i<datas.Count;i++)
        {
            itemlists.Add(CreateItemData(datas[i]));
        }
        CreatList(itemlists);
        // The click runs with isSound false to select the starting car.
        DefaultOnCilic(index);
    }
    public void FreashCarData()
    {
        // Only the entry at Garage.garage.nowCar is rebuilt, from the current car record.
        itemlist[Garage.garage.nowCar].LoadData(CreateItemData(Garage.garage.GetNowCar()));
    }

    /// <summary>
    /// Cars have no paint colour, so white is used, and the icon sprite is loaded by the car's Key.
    /// </summary>
    public GameDataEditor.GDEItemData CreateItemData(GameDataEditor.GDECarData data)
    {
        GameDataEditor.GDEItemData item = new GameDataEditor.GDEItemData(data.Key);
        item.isunlcok = data.isunlcok;
        item.money = data.money;
        Debug.Log(data.Key+":"+data.money);
        item.paintcolor = Color.white;
        item.icon = data.Key;
        return item;
    }

    /// <summary>
    /// This only turns highlights on; entries that do not match keep whatever state they had.
    /// </summary>
    public void CheckSelectItem()
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if(itemType == ItemType.paint)
            {
                if (Garage.garage.GetNowCar().nowpaint.Key == itemlist[i].data.Key)
                {
                    itemlist[i].SelectImage.enabled = true;
                }
            }
            
            if (itemType == ItemType.wheel)
            {
                if (Garage.garage.GetNowCar().nowwheel.Key == itemlist[i].data.Key)
                {
                    itemlist[i].SelectImage.enabled = true;
                }
            }
            
        }
    }

    public void CheckSelect(ItemBuyButton item)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (item == itemlist[i])
            {
                itemlist[i].SelectImage.enabled = true;
            }
            else
            {
                itemlist[i].SelectImage.enabled = false;
            }
        }
    }

}
