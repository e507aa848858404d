/*
 * Credits coin rewards to the user's money and animates the result labels. RewardMoney adds an
 * amount and replays the "+amount" label's tweens. LevelRewardMultiply adds the money earned this
 * level to the extra and total counters, credits it and then hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardMoneyScript : MonoBehaviour {

    public Text showMoney;  //关卡奖励

    public Text Extratext; //额外奖励

    public TextChangeAnimation Oextrat;  //额外奖励2

    public TextChangeAnimation Oextrat2; //额外奖励3

    public TextChangeAnimation Totaltext; //总奖励

    /// <summary>
    /// 额外奖励，且播放动画
    /// </summary>
    /// <param name="num"> 额外奖励</param>
    public void RewardMoney(int num)
    {
        MasterAudio.PlaySound("Buy");
        Main.Sington().GetUserData().money += num;
        if (showMoney)
        {
            showMoney.text = "+" + num;
            showMoney.gameObject.SetActive(true);


            UITween[] tween = showMoney.GetComponents<UITween>();
            for (int i = 0; i < tween.Length; i++)
            {
                // Each tween is reset to its start state and then replayed 0.1 s later.
                tween[i].SetShow();
                DOVirtual.DelayedCall(0.1f, tween[i].Show);

            }
        }


    }

    /// <summary>
    /// 额外奖励，追加本关所得金币
    /// </summary>
    public void LevelRewardMultiply()
    {
        

        int exAdd = CarParkGameRule.instanse.uiCtrl.nowGameGetMoney;

        // Example: this level earned 50 and the extra counter reads 20, so it counts up to 70, and
        // the total rises by the same 50.
        int newValue = Oextrat.GetNume() + exAdd;

        Oextrat.ChangeNum(newValue);

        Debug.Log("额外奖励1：" + newValue);


        newValue = Totaltext.GetNume() + exAdd;


        Totaltext.ChangeNum(newValue);
        Debug.Log("额外奖励2：" + newValue);

        RewardMoney(exAdd);


        // Scaling to zero hides the panel while leaving it active.
        gameObject.transform.localScale = Vector3.zero;
    }
}
