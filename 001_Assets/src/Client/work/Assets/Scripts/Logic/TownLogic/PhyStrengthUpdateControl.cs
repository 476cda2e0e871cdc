/*
 * Keeps the town stamina label "txt_vit" current by applying the same 360-second recovery rule to
 * the server's stamina value. After the component is enabled it recomputes the label every second,
 * and other code can call UpdatePs to refresh it at once.
 */
using UnityEngine;
using System.Collections;

public class PhyStrengthUpdateControl : MonoBehaviour
{
    UILabel _labPhyStrengthNum;

    void Awake()
    {
        // The label is looked up by child name once, before any update can run.
        _labPhyStrengthNum = UIUtil.GetChildByName<UILabel>(gameObject, "txt_vit");
    }

    //进入城镇显示的体力, 也是恢复体力的算法
    private const int UPDATE_TIME_SPACING = 360;

    void OnEnable()
    {
        StartCoroutine(StartCalculatePs());
    }

    IEnumerator StartCalculatePs()
    {
        while (true)
        {
            UpdatePs();
            yield return new WaitForSeconds(1.0f);
        }
    }
    //外部调用接口更新体力
    public void UpdatePs()
    {
        // The display value is derived from the server value plus whole 360-second steps since the
        // last update, capped at the maximum.
        int nowPhyStrength = PlayerPhysicalStrengthManager.Instance.NowServerPlayerPhyStrength;
        int maxPhyStrength = PlayerManager.me.playerMaxPhysicalStrength;
        int lastUpdateTime = PlayerPhysicalStrengthManager.Instance.LastUpdatePhyStrengthTime;

        int AddTime = (int)TimeManager.instance.GetTimeInterval(lastUpdateTime);
        if (nowPhyStrength < maxPhyStrength)
        {
            nowPhyStrength = nowPhyStrength + AddTime / UPDATE_TIME_SPACING; // default: 6 min 恢复一点体力
            if (nowPhyStrength >= maxPhyStrength)
            {
                nowPhyStrength = maxPhyStrength;
            }
            // The bracketed hex codes are NGUI color tags and "[-]" ends a color. Below the
            // maximum, the whole "now/max" text uses a single color.
            _labPhyStrengthNum.text = "[d0c6b8]" + nowPhyStrength.ToString() + "/" + maxPhyStrength.ToString() + "[-]";
        }
        else if (nowPhyStrength > maxPhyStrength)
        {
            // Stamina above the maximum is not capped here. The current value is colored
            // differently from the "/max" part.
            _labPhyStrengthNum.text = "[35c0ed]" + nowPhyStrength.ToString() + "[-][d0c6b8]/" + maxPhyStrength.ToString() + "[-]";
        }
        else
        {
            _labPhyStrengthNum.text = "[d0c6b8]" + nowPhyStrength.ToString() + "/" + maxPhyStrength.ToString() + "[-]";
        }

        // The player's stored stamina is overwritten with the computed value only when
        // lastUpdateTime is positive.
        if (lastUpdateTime > 0)
        {
            PlayerManager.me.playerPhysicalStrength = nowPhyStrength;
        }
    }
}
