/*
 * Manages popup windows loaded from Resources prefabs. WindowInfo maps each GameWindow to a key
 * and prefab path and is filled once on first use. Instance caches one component per key, which
 * GetSingle creates on demand. The static OpenWindow and CloseWindow track one current window in
 * LastWindow, and each window remembers in lastWindow the one it replaced. Per-window OpenWindow
 * and CloseWindow only set isActivate, show or hide the object and run its callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Describes one window: its cache key, its prefab path under Resources/Window, and whether the
/// instance survives scene loads.
/// </summary>
[Serializable]
public class GameWindowInfo
{
    /// <summary>
    /// 键值
    /// </summary>
    public string Name;

    /// <summary>
    /// 预设路径
    /// </summary>
    public string LoadPath;

    public bool isDontDestory=true;

    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="name"></param>
    /// <param name="loadpath"></param>
    public GameWindowInfo(string name, string loadpath,bool bol = true)
    {
        isDontDestory = bol;
        Name = name;
        LoadPath = loadpath;
    }
}

public class GameWindowInterface : MonoBehaviour {

    public GameWindow windowType;

    public GameWindow lastWindow = GameWindow.None;

    public bool isInitLive;

    public bool isActivate;

    //关闭窗口事件处理
    public Action CloseEvent;

    //打开窗口事件处理
    public Action OpenEvent;

    public bool isHide;

    /// <summary>
    /// 窗口管理
    /// </summary>
    static GameWindow LastWindow = GameWindow.None;

    /// <summary>
    /// Guards InitializeWindowData; running it a second time would make Dictionary.Add throw on the
    /// existing keys.
    /// </summary>
    public static bool isInit = false;
    //窗口集合
    public static Dictionary<string, GameWindowInterface> Instance = new Dictionary<string, GameWindowInterface>();

    //窗口详细信息
    public static Dictionary<GameWindow,GameWindowInfo> WindowInfo = new Dictionary<GameWindow, GameWindowInfo>();

    /// <summary>
    /// 初始化窗口信息
    /// </summary>
    public static void InitializeWindowData()
    {
#region 窗口数据初始化，根据名称
        // Every window listed here passes false, so none is kept across scene loads.
        WindowInfo.Add(GameWindow.Shop,new GameWindowInfo(GameWindow.Shop.ToString(),"ShopWindow",false)); //普通

        WindowInfo.Add(GameWindow.DailyBonus, new GameWindowInfo(GameWindow.DailyBonus.ToString(), "DailyBonusWindow", false)); //普通

        WindowInfo.Add(GameWindow.LevelSelect, new GameWindowInfo(GameWindow.LevelSelect.ToString(), "LevelWindow", false)); //普通
        WindowInfo.Add(GameWindow.Setting,new GameWindowInfo(GameWindow.Setting.ToString(),"SettingWindow",false));//普通
        WindowInfo.Add(GameWindow.Help, new GameWindowInfo(GameWindow.Help.ToString(), "HelpWindow", false)); //普通


        #endregion


        isInit = true;
    }

    //当前状态
    public static GameWindow nowWindow
    {
        get
        {
            return LastWindow;
        }
    }
    /// <summary>
    /// 改变最后的窗口状态
    /// </summary>
    /// <param name="window"></param>
    public static void ChangeLastWindow(GameWindow window)
    {
        LastWindow = window;
    }

    //获取窗口
    /// <summary>
    /// 返回某一个信息找到的窗口
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public static GameWindowInterface GetSingle(GameWindowInfo info)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        //查找是否存在键值
        if (Instance.ContainsKey(info.Name))
        {
            //确保存在对象
            if (Instance[info.Name] != null)
            {
                //返回游戏信息
                return Instance[info.Name];
            }
        }
       return CreateWindow(info);
    }

    //注册窗口
    public static void RegiseWindow(GameWindow info, GameWindowInterface wind)
    {
        if (Instance.ContainsKey(info.ToString()))
        {
            if (Instance[info.ToString()] == null)
            {
                // Only a destroyed entry is replaced; if a live entry exists under the same name,
                // the Add below throws ArgumentException.
                allWindow.Remove(Instance[info.ToString()]);
                Instance.Remove(info.ToString());
            }
        }

        Instance.Add(info.ToString(), wind);
        allWindow.Add(wind);
        Debug.Log("注册:"+info);
    }

    //获取窗口
    public static GameWindowInterface GetWindow(GameWindow  wind)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }

        // Throws KeyNotFoundException for a GameWindow with no WindowInfo entry, such as None.
        return GetSingle(WindowInfo[wind]);
    }



   static GameWindowInterface CreateWindow(GameWindowInfo info)
    {

        // This is reached only when the cached entry is missing or destroyed, so the stale key is
        // dropped before it is added again.
        if (Instance.ContainsKey(info.Name))//清除空缓存.防止节点树返回空
        {
            allWindow.Remove(Instance[info.Name]);
            Instance.Remove(info.Name);
        }
        //创建对象
        GameObject Go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Window/" + info.LoadPath));

        //查看是否要关闭切换场景
        if (info.isDontDestory)
        {
            GameObject.DontDestroyOnLoad(Go);
        }

        //获取窗口脚本
        GameWindowInterface inter =  Go.GetComponent<GameWindowInterface>();
        //关闭初始化窗口
        inter.CloseWindow();
        //保存对象
        Instance.Add(info.Name, inter);

        allWindow.Add(inter);
        return inter;
    }

   public static List<GameWindowInterface> openList = new List<GameWindowInterface>();

    static List<GameWindowInterface> allWindow = new List<GameWindowInterface>();

    /// <summary>
    /// Re-adding an open window moves it to the end, so the list stays ordered by most recent
    /// opening.
    /// </summary>
    public static void AddList(GameWindowInterface wind)
    {
        if (!openList.Contains(wind))
        {
            openList.Add(wind);
        }else
        {
            openList.Remove(wind);
            openList.Add(wind);
        }
    }

    public static void RemoveList(GameWindowInterface wind)
    {
        openList.Remove(wind);
    }

    //关闭最后打开的窗口
    public static bool CloseLastWindow()
    {
        Debug.Log("关闭最后窗口"+LastWindow);
        if (LastWindow != GameWindow.None)
        {
          CloseWindow(LastWindow);
          return true;
        }
        return false;
    }

    //打开窗口
    public static GameWindowInterface OpenWindow(GameWindow wind,bool bol = false, Action closeEvent = null, Action openEvent = null)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        //关闭上一个窗口
        if (LastWindow != wind)
        {
            // Closing first resets LastWindow to the closed window's own lastWindow, and that
            // value is what gets stored below. Example: with Shop opened from None, opening
            // DailyBonus closes Shop, LastWindow becomes None, and DailyBonus.lastWindow is None
            // rather than Shop.
            CloseLastWindow();
        }
        //获取当前窗口
        GameWindowInterface window = GetSingle(WindowInfo[wind]);
        //储存主界面信息
        if (LastWindow != wind)
        {
            window.lastWindow = LastWindow;
        }

        // Callbacks are replaced, not added, so passing null clears any earlier ones.
        window.OpenEvent = openEvent;

        window.CloseEvent = closeEvent;



        //修改最后的窗口

        ChangeLastWindow(wind);

        AddList(window);

        // An already open window is not reopened; when bol is set, a repeated open toggles it
        // closed, and that runs its close callback.
        if (window.isActivate)
        {
            if (bol)
            {
                CloseWindow(wind);
            }
            return window;
        }
        
        // Every window except Setting hides the "setbtn" tween group when it opens.
        if(wind != GameWindow.Setting)
        {
            UITween.HideTween("setbtn");
        }
        window.OpenWindow();
        return window;
    }

    static void CheckCloseWindow(GameWindowInterface mainWindow)
    {
        for (int i = 0; i < allWindow.Count; i++)
        {
            if (allWindow[i] != mainWindow)
            {
                if (allWindow[i].isActivate)
                {
                    allWindow[i].CloseWindow();
                }
            }
        }
    }

    //关闭窗口
    public static GameWindowInterface CloseWindow(GameWindow wind, Action openEvent = null)
    {
        if (!isInit)
        {
            InitializeWindowData();
        }
        GameWindowInterface window = GetSingle(WindowInfo[wind]);
        //还原上一个状态
        ChangeLastWindow(window.lastWindow);
        //清除上一个记录
        window.lastWindow = GameWindow.None;

        // The second parameter is stored as OpenEvent and runs on the next per-window open.
        window.OpenEvent = openEvent;

        RemoveList(window);

        window.CloseWindow();



        return window;
    }


    protected void Awake()
    {
        //判读是否为初始化登场脚本
        if (isInitLive)
        {
            RegiseWindow(windowType,this);
        }
    }


    //打开窗口
    public virtual void OpenWindow()
    {
        isActivate = true;

        // isHide chooses between deactivating the object and scaling it to zero; a window scaled
        // to zero keeps running its scripts.
        if (isHide)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.transform.localScale = Vector3.one;
        }

        if (OpenEvent != null)
        {
            OpenEvent();
        }
    }

    //关闭窗口
    public virtual void CloseWindow()
    {
        // The close callback runs before isActivate is cleared, so it still sees the window as
        // open.
        if (CloseEvent != null)
        {
            CloseEvent();
        }

        isActivate = false;

        if (isHide)
        {
            this.gameObject.SetActive(false);

        }else
        {
            this.transform.localScale = Vector3.zero;
        }
    }
}
