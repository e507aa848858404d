/*
 * Animates a Text label counting from its current integer to a target. ChangeNum parses the
 * starting value from the label, stores the target and a timestamp and sets isStartChange. Update
 * then advances the count in one of two modes until it reaches the target, and ResetData clears
 * state. Timed mode moves linearly over changeTime seconds; speed mode steps by a growing amount
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 数字变化动画
/// </summary>
[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour {

    Text text;

    public bool isSpeedIncrease;

    /// <summary>
    /// Holds the callbacks to run once the current change finishes.
    /// </summary>
    public System.Action EndEvent;

    public bool isStartChange;

    public float changeTime =1;

    int targetNum;

    int currentNum;

    public float speed = 1; 

    /// <summary>
    /// When true, elapsed time uses unscaled clocks, so the count still moves while Time.timeScale
    /// is 0.
    /// </summary>
    public bool ignoreTimeScale = true;

    int startNum;

    bool upChange;

    bool downChange;

    float addNum;


    public string soundName = string.Empty;

    string prefix;

    bool isEnd;

    float nowTime;



    float GetTotalChange()
    {
        return targetNum - startNum;
    }

    /// <summary>
    /// ProFix+改变数据，传送事件，是否启动传送动画，传送时间
    /// </summary>
    /// <param name="num"></param>
    /// <param name="eve"></param>
    /// <param name="isspeed"></param>
    /// <param name="time"></param>
    public void ChangeNum( string prefix ,int num ,Action eve = null,bool isspeed = false, float time = -1 )
    {
        this.prefix = prefix;
        ChangeNum(num, eve, isspeed, time);
    }


    public void ChangeNum(int num, Action eve = null, bool isspeed = false, float time = -1 )
    {
        // Zero means no cached value, so the label is parsed; a label that really reads 0 is just
        // parsed again.
        if (currentNum == 0)
        {
            currentNum = GetNume();
        }

        // Asking for the value already held returns without running or storing eve.
        if (currentNum == num)
        {
            return;
        }

        //储存事件
        if (eve != null && EndEvent != eve)
        {
            EndEvent += eve;
        }
                
        //增加数字还是减少数字
        if (currentNum < num)
        {
            upChange = true;
        }
        else
        {
            downChange = true;
        }


        // The clock restarts on every call, including a retarget during a running change.
        if (ignoreTimeScale)
        {
            nowTime =  Time.unscaledTime;
        }
        else
        {
            nowTime = Time.time;
        }


        //是否正在传送数据
        if (isStartChange)
        {
            // During a running change only the target moves; startNum, changeTime and the sound
            // keep their first values.
            targetNum = num;
            //时间仅在传送一次有效
            return;
        }

        //设置传送时间
        if (time > 0)
        {
            changeTime = time;
        }

        if (soundName != string.Empty)
        {
            MasterAudio.PlaySound(soundName);
        }
        //获取第一次传送数据
        startNum = currentNum;

        //设置目标数据
        targetNum = num;

        isStartChange = true;
    }

    /// <summary>
    /// Clears state and then runs EndEvent, so the event may start a new change. Setting currentNum
    /// to 0 makes the next ChangeNum read the label again.
    /// </summary>
    void ResetData()
    {
        Action endEvent = EndEvent;
        //清除事件
        EndEvent = null;

        addNum = 0;

        currentNum = 0;

        prefix = string.Empty;

        isEnd = false;

        upChange  = false;

        downChange  = false;

        isStartChange = false;

        if (soundName != string.Empty)
        {
            //停止声音播放
            MasterAudio.StopAllOfSound(soundName);
        }

        if (endEvent != null)
        {
            endEvent.Invoke();
        }
    }


    public int GetNume()
    {
        // Fetches the Text lazily because GetNume can be called before Start.
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        // The prefix is skipped; any other non-digit text throws FormatException.
        return int.Parse(prefix != null && text.text.StartsWith(prefix) ? text.text.Substring(prefix.Length) : text.text);
    }
	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
	}

    
    [ContextMenu("测试转换")]
    void TestChange()
    {
        ChangeNum(1000);
    }
	
	// Update is called once per frame
	void Update () {

      

        if (!isStartChange)
        {
            return;
        }

        if (!isSpeedIncrease)
        {
            TimerChange();
            
        }
        else
        {
            SpeedChange();
        }
    }

    /// <summary>
    /// 逐渐增大动画效果
    /// </summary>
    void SpeedChange()
    {
        if (upChange)
        {
            // addNum is a running total, so the step grows each frame. Example: speed 1 at 60 fps
            // adds about 0.017 per frame, so the count holds for about 60 frames, then moves 1 per
            // frame, then 2, and so on.
            currentNum += (int)GetAddNum();
            text.text = prefix + currentNum;

            if (currentNum >= targetNum)
            {
                {
                    // Any overshoot is replaced with the exact target before finishing.
                    text.text = prefix + targetNum;


                    ResetData();
                }
            }


        }
        else if (downChange)
        {
            currentNum -= (int)GetAddNum();
            text.text = prefix + currentNum;
            if (currentNum <= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }

        }

    }

    void TimerChange()
    {

        float add = GetAddNum();

        // Example: from 100 to 300 over 1 s, at 0.25 s elapsed the label shows 100 + (int)(200 ×
        // 0.25) = 150.
        currentNum = startNum +  (int)(GetTotalChange() * add);


        // Once elapsed time reaches changeTime, the value snaps to the target and the change ends.
        if (add >= 1)
        {
            currentNum = targetNum;

            isEnd = true;
        }

        text.text = prefix + currentNum;

        if (isEnd)
        {
            ResetData();
        }

    }


    //依据时间获取值
    float GetAddNum()
    {
        // Timed mode returns elapsed time as a fraction of changeTime; speed mode adds speed times
        // frame time to addNum and returns the total.
        if (!isSpeedIncrease)
        {
            if (ignoreTimeScale)
            {
                return (Time.unscaledTime - nowTime) / changeTime;
            }
            return ( Time.time - nowTime) / changeTime;
        }

        if (ignoreTimeScale)
        {
            addNum += speed * Time.unscaledDeltaTime;
        }else
        {
            addNum += speed * Time.deltaTime;
        }
        return addNum;

    }




}
