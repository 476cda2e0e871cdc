/*
 * Drives a stamina hint panel that shows how many stamina purchases have been used out of the VIP
 * allowance, the current clock time, and either the time until the next point and until full, or a
 * full label. OnEnable fills the purchase count and starts a coroutine that runs once per second.
 * Each pass adds one point per 360 seconds elapsed since the server's last stamina update, caps
 * the result at the maximum, and rewrites the labels. m_bShowTime records which view is visible,
 * so SetActive is only called when stamina crosses the full threshold.
 */
using UnityEngine;
using System.Collections;

public class PhyStrengthHintControl : MonoBehaviour
{
    /// <summary>
    /// Filled on first access through _layout and reused after that.
    /// </summary>
    private Layout_PhyStrengthHintControl _mLayout;

    private Layout_PhyStrengthHintControl _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PhyStrengthHintControl>();
            }
            return _mLayout;
        }
    }

    public UILabel m_labNowTime
    {
        get
        {
            return _layout.m_labNowTime;
        }
    }

    public UILabel m_labNextStrengthTime
    {
        get
        {
            return _layout.m_labNextStrengthTime;
        }
    }
    public UILabel m_labAllStrengthTime
    {
        get
        {
            return _layout.m_labAllStrengthTime;
        }
    }

    public UILabel m_labBuyStrengthNum
    {
        get
        {
            return _layout.m_labBuyStrengthNum;
        }
    }
    public GameObject m_ObjShowTime
    {
        get
        {
            return _layout.m_ObjShowTime;
        }
    }
    public UILabel m_labFullStrength
    {
        get
        {
            return _layout.m_labFullStrength;
        }
    }
    /// <summary>
    /// Seconds needed to recover one stamina point: 360 s is 6 minutes.
    /// </summary>
    private const int UPDATE_TIME_SPACING = 360;
    /// <summary>
    /// True while the time readout is visible and the full label is hidden. It starts false and is
    /// set to true in Start.
    /// </summary>
    private bool m_bShowTime;



    void Start()
    {
        m_labFullStrength.gameObject.SetActive(false);
        m_bShowTime = true;
    }

    void OnEnable()
    {
        // The purchase allowance is read from the VIP table row at the index of the player's VIP
        // level.
        int allBuyNum = TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].can_buy_phy_strength;
        int nowBuyNum = PlayerManager.me.playerexchangePs;

        m_labBuyStrengthNum.text = nowBuyNum.ToString() + "/" + allBuyNum.ToString();

        StartCoroutine(StartCalculatePs());
    }

    IEnumerator StartCalculatePs()
    {
        while (true)
        {
            // The server value is re-read on every pass, so a new server update takes effect
            // within a second.
            int nowPhyStrength = PlayerPhysicalStrengthManager.Instance.NowServerPlayerPhyStrength;
            int maxPhyStrength = PlayerManager.me.playerMaxPhysicalStrength;
            int lastUpdateTime = PlayerPhysicalStrengthManager.Instance.LastUpdatePhyStrengthTime;

            // Seconds elapsed since the last server stamina update. Both the whole points earned
            // and the leftover seconds come from this value.
            int AddTime = (int)TimeManager.instance.GetTimeInterval(lastUpdateTime);

            if (nowPhyStrength < maxPhyStrength)
            {
                // Integer division keeps only whole points. For example, with a current value of
                // 10, a maximum of 20 and an AddTime of 1000, the result is 10 + 1000/360 = 12.
                nowPhyStrength = nowPhyStrength + AddTime / UPDATE_TIME_SPACING; // default: 6 min 恢复一点体力
                if (nowPhyStrength >= maxPhyStrength)
                {
                    nowPhyStrength = maxPhyStrength;
                }
            }

            if (nowPhyStrength >= maxPhyStrength)
            {
                //满体力时，显示体力已满
                if (m_bShowTime)
                {
                    m_labFullStrength.gameObject.SetActive(true);
                    m_ObjShowTime.SetActive(false);
                    m_bShowTime = false;
                }
            }
            else
            {
                if (!m_bShowTime)
                {
                    m_labFullStrength.gameObject.SetActive(false);
                    m_ObjShowTime.SetActive(true);
                    m_bShowTime = true;
                }

                // Remaining points times 360, minus the seconds already spent toward the next
                // point. With 12 of 20 points and an AddTime of 1000, this gives 8*360 - 280 =
                // 2600 s, shown as "00:43:20".
                int AllNeedTime = (maxPhyStrength - nowPhyStrength) * UPDATE_TIME_SPACING - AddTime % UPDATE_TIME_SPACING;
                m_labAllStrengthTime.text = ChangeTimeToString(AllNeedTime);

                // With an AddTime of 1000, this gives 360 - 280 = 80 s, shown as "00:01:20".
                int nextPhyStrength = UPDATE_TIME_SPACING - AddTime % UPDATE_TIME_SPACING;
                m_labNextStrengthTime.text = ChangeTimeToString(nextPhyStrength);
            }
            System.DateTime NowTime = TimeManager.instance.GetNowTime();
            m_labNowTime.gameObject.SetActive(true);
            m_labNowTime.text = ChangeTimeToString(NowTime.Hour, NowTime.Minute, NowTime.Second);

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Splits a number of seconds into hours, minutes and seconds, each zero-padded to two digits.
    /// Hours do not wrap at 24, so 90000 becomes "25:00:00".
    /// </summary>
    private string ChangeTimeToString(int changeTime)
    {
        string strChangeTime = string.Empty;

        int hour = changeTime / 3600;
        int minute = (changeTime % 3600) / 60;
        int second = changeTime % 60;
        strChangeTime = string.Format("{0}:{1}:{2}", hour.ToString().PadLeft(2, '0'), minute.ToString().PadLeft(2, '0'), second.ToString().PadLeft(2, '0'));
        return strChangeTime;
    }

    /// <summary>
    /// Formats clock parts that are already split, such as the current time's hour, minute and
    /// second.
    /// </summary>
    private string ChangeTimeToString(int h, int m, int s)
    {
        string strChangeTime = string.Empty;

        strChangeTime = string.Format("{0}:{1}:{2}", h.ToString().PadLeft(2, '0'), m.ToString().PadLeft(2, '0'), s.ToString().PadLeft(2, '0'));
        return strChangeTime;
    }
}
