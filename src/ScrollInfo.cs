/*
 * Cycles a set of info panels through their UITweens, moving to the next panel after
 * infoSingleDuration plus infoTweenDuration seconds, either forever or for loopInfoCount passes.
 * showDelayTimeLeft also serves as a state: -20 means idle, positive values count down to a
 * delayed start. While idle and not scrolling, a random countdown restarts the scroll; BeginScorll
 * resets the index and loop count and shows the first panel, and EndScroll hides the root. With
 * stateThereAnyway, one random panel is set at start and the component is disabled.
 */
using UnityEngine;

public class ScrollInfo : MonoBehaviour {

	public int loopInfoCount = -1;
	public int currentLoopInfoLeftCount = -1;
	public float infoSingleDuration = 2f;
	public float infoTweenDuration = 1f;
	public RectTransform root;

	public RectTransform[] infosRoot;
	public UITween[] infoScrollTween;
	public int currentInfoIndex;
	public float nextInfoLeftTime;
	public float currentPercentPosition;
	public float movePercentSpeed;
	public Vector3 positionLerpLow;
	public Vector3 positionLerpHeigth;
	public Vector3 tempTargetPosition;
	public bool isScroll;
	public float randomShowScrollLeft;
	public Vector2 randomShowScrollRandom = new Vector2(4, 6);
	public float showDelayTimeLeft = -1;
	public bool stateThereAnyway = false;
	void Start() {

		// -20 marks the idle state, which lets Update's random countdown start the scroll.
		showDelayTimeLeft = -20;
		HideAll ();
		if (stateThereAnyway) {
			enabled = false;
			if (infoScrollTween.Length > 0) {
				// The integer Random.Range excludes its upper bound, and the modulo keeps the
				// result a valid index.
				infoScrollTween [Random.Range (0, infoScrollTween.Length * 100) % infoScrollTween.Length].SetTarget ();
			}
		}
	}

	void Update() {
		if (isScroll) {
			nextInfoLeftTime -= Time.deltaTime;
			if (nextInfoLeftTime <= 0) {
				ShowNextInfo ();
			}

		} else {
			// The random countdown runs only in the idle state below -10, so a pending delayed
			// start holds it back.
			if (showDelayTimeLeft < -10) {
				if (randomShowScrollLeft <= 0) {
					BeginScorll ();
				} else {
					randomShowScrollLeft -= Time.deltaTime;
				}
			}
		}

		// A delay that has just reached zero starts the scroll; other values keep counting down
		// until they pass -20. For example BeginScorllWithDelay(1.5) counts down for 1.5 seconds
		// and then starts.
		if (showDelayTimeLeft <= 0 && showDelayTimeLeft > -10) {
			BeginScorll ();
		} else if (showDelayTimeLeft > -20) {
			showDelayTimeLeft -= Time.deltaTime;
		}




	}



	public void BeginScorllWithDelay (float delayTime)
	{
		showDelayTimeLeft = delayTime;
		// Re-enables the component so Update can run the countdown even after Start disabled it.
		enabled =true;
	}

	[ContextMenu("BeginScorll")]
	public void BeginScorll ()
	{
		showDelayTimeLeft = -20;
		// Sets the wait before the next automatic restart, 4 to 6 seconds by default, counted only
		// while not scrolling.
		randomShowScrollLeft = Random.Range (randomShowScrollRandom.x, randomShowScrollRandom.y);
		isScroll = true;
		currentLoopInfoLeftCount = loopInfoCount;
		HideAll ();
		// Starting at -1 makes the first ShowNextInfo hide nothing, since ToggleInfo ignores -1,
		// and move on to index 0.
		currentInfoIndex = -1;

		ShowNextInfo ();

		root.localScale = Vector3.one;
	}


	public void HideAll ()
	{
		for (int i = 0; i < infoScrollTween.Length; i++) {
			ToggleInfo (i, false, false);
		}
	}

	public void ShowNextInfo ()
	{
		// Each panel stays for its display time plus one tween time; with the defaults 2 + 1 = 3
		// seconds.
		nextInfoLeftTime = infoSingleDuration + infoTweenDuration;
		ToggleInfo (currentInfoIndex, false);

		// The index is still equal to Length only after the final pass, so this later call ends
		// the scroll.
		if (currentInfoIndex == infoScrollTween.Length) {
			EndScroll ();
		}

		currentInfoIndex++;
		if (currentInfoIndex == infoScrollTween.Length) {
			// With loopInfoCount 2, the first pass drops the count to 1 and wraps to index 0; the
			// second drops it to 0, the index stays at Length and the shorter wait lets the last
			// hide finish. With -1 the panels wrap forever.
			if (loopInfoCount != -1) {
				currentLoopInfoLeftCount -= 1;
			}
			if (loopInfoCount == -1 ||  currentLoopInfoLeftCount > 0) {
				currentInfoIndex %= infoScrollTween.Length;
			} else {
				nextInfoLeftTime =  infoTweenDuration;
			}
			ToggleInfo (currentInfoIndex, true);
		} else {
			ToggleInfo (currentInfoIndex, true);
		}


	}
	/// <summary>
	/// 返回的是这个动画播放结束一共需要多长时间。
	/// </summary>
	/// <returns>The info.</returns>
	/// <param name="targetIndex">Target index.</param>
	/// <param name="showFlag">If set to <c>true</c> show flag.</param>
	/// <param name="withTween">If set to <c>true</c> with tween.</param>
	public float ToggleInfo (int targetIndex, bool showFlag, bool withTween = true)
	{
		float result = 0;
		// Out-of-range indexes, including -1 and Length used by ShowNextInfo, do nothing and
		// return 0.
		if (targetIndex < 0 || targetIndex > infoScrollTween.Length - 1) {
			return result;
		}
		if (showFlag) {
			if (withTween) {

				// The tween's duration is overwritten with infoTweenDuration before it plays, so
				// every panel moves at the same speed.
				infoScrollTween [targetIndex].showTime = infoTweenDuration;
				infoScrollTween [targetIndex].Show ();
				result = infoScrollTween [targetIndex].showTime + infoScrollTween [targetIndex].showDelayTime;
			} else {
				// Without a tween the panel jumps to its end state and 0 is returned.
				infoScrollTween [targetIndex].SetShow ();
			}

		} else {
			if (withTween) {

				infoScrollTween [targetIndex].hideTime = infoTweenDuration;
				infoScrollTween [targetIndex].Hide ();
				result = infoScrollTween [targetIndex].hideTime + infoScrollTween [targetIndex].hideDelayTime;
			} else {
				infoScrollTween [targetIndex].SetHide ();
			}

		}
		return result;
	}

	public void ResumeScroll ()
	{
		isScroll = true;
	}

	public void PauseScroll ()
	{
		isScroll = false;
	}

	public void EndScroll ()
	{
		currentPercentPosition = 0;    
		isScroll = false;
		// Scaling the root to zero hides all panels at once; BeginScorll scales it back to one.
		root.localScale = Vector3.zero;
	}
}
