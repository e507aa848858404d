/*
 * Shows exactly one of three buttons for a rewarded video ad: watch when an ad is ready and
 * watching is allowed, no-ad when none is ready, and wait during a cooldown. State persists in
 * PlayerPrefs under keys prefixed by keyWord: a CanWatch flag, a CanWatchTimes counter and
 * LastReTime, the reopen time in seconds since DateTime.MinValue. Start restores the state, Update
 * polls ad readiness and counts down, and the completion override records each watch and may start
 * the cooldown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WatchAdGetReward : ZallalinComponent
{
	/// <summary>
	/// 广告按钮.
	/// </summary>
	[Header("观看广告的按钮.")]
	public Button watchAdButton;

	/// <summary>
	/// 等待广告按钮.
	/// </summary>
	[Header("等待广告的按钮.")]
	public Button waitAdButton;

	/// <summary>
	/// 没广告按钮.
	/// </summary>
	[Header("没广告的按钮.")]
	public Button noAdButton;

	/// <summary>
	/// 剩余时间的文本字段.
	/// </summary>
	[Header("剩余时间的文本对象.")]
	public Text text;

	/// <summary>
	/// 记录广告状态.
	/// </summary>
	private bool nowAdState = false;

	/// <summary>
	/// 等待广告准备好.
	/// </summary>
	private bool wait = false;

	/// <summary>
	/// 上次观看的时间.
	/// </summary>
	private double lastTime;

	/// <summary>
	/// The keep time.
	/// </summary>
	private float keepTime = 0;

	/// <summary>
	/// 用于区分不同广告.
	/// </summary>
	public string keyWord = string.Empty;

	/// <summary>
	/// 观看次数.
	/// </summary>
	[Header("看多少次隔十分钟.")]
	public int watchTimes = 3;
	/// <summary>
	/// 时间.
	/// </summary>
	[Header("隔多少秒.")]
	public float waitTime = 600f;

	//用于外部添加广告成功后的事件
	[Serializable]
	public class WatchAdEvent : UnityEvent
	{
	}

	/// <summary>
	/// Invoked once per accepted completion, after the prefs and buttons have been updated.
	/// </summary>
	public WatchAdEvent OnReward = new WatchAdEvent ();

	// Use this for initialization
	void Start ()
	{
		//创建监听
		watchAdButton.onClick.AddListener (OnWatchVideo);

		//初始化广告视频状态
		nowAdState = ZallalinSDK.Instance ().IsRewardUnityVideoAdReady ();

		//查看是否可以观看视频.
		if (PlayerPrefs.GetInt (keyWord + "CanWatch", 1) == 1) {
			//如果广告存在，添加广告并显示.
			if (nowAdState) {
				watchAdButton.gameObject.SetActive (true);
				noAdButton.gameObject.SetActive (false);
				waitAdButton.gameObject.SetActive (false);
			} else //如果广告不存在，隐藏广告.
			{
				watchAdButton.gameObject.SetActive (false);
				noAdButton.gameObject.SetActive (true);
				waitAdButton.gameObject.SetActive (false);
			}
		} else {
			//获取上次观看广告时间.
			lastTime = double.Parse (PlayerPrefs.GetString (keyWord + "LastReTime"));
			// Resumes a cooldown that was saved earlier; Update counts it down against lastTime.
			wait = true;
			//隐藏广告，达到上限了
			watchAdButton.gameObject.SetActive (false);
			noAdButton.gameObject.SetActive (false);
			waitAdButton.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Runs each frame: shows the watch button once an ad becomes ready, updates the minutes left,
	/// and reopens watching when the reopen time passes.
	/// </summary>
	void Update ()
	{
		//更新广告状态.
		if (!nowAdState && ZallalinSDK.Instance ().IsRewardUnityVideoAdReady ()) {
			nowAdState = true;
			// During a cooldown readiness is still recorded, but the wait button stays until the
			// countdown ends.
			if (!wait) {
				watchAdButton.gameObject.SetActive (true);
				noAdButton.gameObject.SetActive (false);
				waitAdButton.gameObject.SetActive (false);
			}
		}

		//定时重置按钮
		if (wait) {
			//看看差值多少
			float dif = (float)(lastTime - DateTime.Now.Subtract (DateTime.MinValue).TotalSeconds);
			//转换为分钟
			int m = (int)Mathf.Ceil (dif / 60);
			// The display rounds up: with 600 s left it shows 10, and with 61 s left ceil(1.02)
			// shows 2.
			if (text) {
				text.text = string.Empty + m;
			}

			// The countdown has ended, so the CanWatch flag is restored and the button follows the
			// ad's readiness.
			if (dif <= 0) {
				wait = false;
				//允许重新尝试
				PlayerPrefs.SetInt (keyWord + "CanWatch", 1);
				//看看广告是否准备完成，准备完成了直接领取.
				if (nowAdState) {
					watchAdButton.gameObject.SetActive (true);
					noAdButton.gameObject.SetActive (false);
					waitAdButton.gameObject.SetActive (false);
				} else //准备没完成，就隐藏.
				{
					watchAdButton.gameObject.SetActive (false);
					noAdButton.gameObject.SetActive (true);
					waitAdButton.gameObject.SetActive (false);
				}
			}
		}

		if (keepTime > 0) {
			keepTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// 观看按钮点击.
	/// </summary>
	public void OnWatchVideo ()
	{
		ZallalinSDK.Instance ().WatchRewardUnityVideoAd (this);
	}

	public override void OnUnityVideoAdCompleted ()
	{
		Debug.Log (gameObject.name + "OnUnityVideoAdCompleted");

		// A completion within 0.5 s of an accepted one is ignored, so a repeated callback cannot
		// count twice or reward twice.
		if (keepTime > 0) {
			return;
		}

		// Arms the 0.5 s guard, then stores the reopen time as now plus waitTime and counts this
		// watch.
		keepTime = 0.5f;
		//记录可再次观看的时间
		PlayerPrefs.SetString (keyWord + "LastReTime", (DateTime.Now.Subtract (DateTime.MinValue).TotalSeconds + waitTime).ToString ());
		//记录观看次数
		PlayerPrefs.SetInt (keyWord + "CanWatchTimes", PlayerPrefs.GetInt (keyWord + "CanWatchTimes", 0) + 1);

		//设置状态等待.
		if (PlayerPrefs.GetInt (keyWord + "CanWatchTimes", 0) >= watchTimes) {
			// With watchTimes 3, the third accepted watch closes watching and resets the counter,
			// so a new cycle of three starts after the wait.
			PlayerPrefs.SetInt (keyWord + "CanWatch", 0);
			PlayerPrefs.SetInt (keyWord + "CanWatchTimes", 0);
			wait = true;
		} else {
			wait = false;
		}

		//按钮控制
		nowAdState = false;
		// Clearing nowAdState makes Update wait for the next ready ad; below the limit wait is
		// false, so the wait button shows only until Update swaps in the watch button.
		lastTime = double.Parse (PlayerPrefs.GetString (keyWord + "LastReTime"));
		watchAdButton.gameObject.SetActive (false);
		noAdButton.gameObject.SetActive (false);
		waitAdButton.gameObject.SetActive (true);

		if (OnReward != null) {
			OnReward.Invoke ();
		}
	}
}
