/*
 * Refreshes the skin expiry countdown once a second on a label. Its owner sets type, _expireTime
 * and getTime, then sets start to true. OnDisable clears start, so the text stays frozen until the
 * owner sets start again.
 */
using UnityEngine;
using Basic.Managers;

public class SkinChangeTimeLabe : MonoBehaviour
{
    public UILabel TimeLabel;
    public bool start;
    public ItemGoods.GoodsExpireType type;
    public int[] _expireTime;
    public int getTime;
    void Awake()
    {
        // The first tick comes after 1 s, then one every second for the life of the object.
        InvokeRepeating("CalculateExpireTime", 1f, 1f);
    }

    /// <summary>
    /// FIX_DATE counts down to the fixed date in _expireTime. FROM_CREATING counts from getTime
    /// using _expireTime[0]. Over 86400 s the label shows days (200000 gives 2), and otherwise
    /// hours, minutes and seconds. When no time is left the text is not changed. Any other type
    /// clears the label.
    /// </summary>
    void CalculateExpireTime()
    {
        if (start)
        {
            if (TimeLabel == null)
            {
                // Falls back to a UILabel on the same object when none was assigned.
                TimeLabel = this.gameObject.GetComponent<UILabel>();
            }
            switch (type)
            {
                case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FIX_DATE:
                    int _time = TimeManager.instance.CaculateTime(_expireTime);
                    if (TimeManager.instance.CaculateTime(_expireTime) > 0)
                    {
                        if (_time > 24 * 60 * 60)
                        {
                            TimeLabel.text = OTManager.Get("expirTimeDay", (_time / 86400).ToString());
                        }
                        else
                        {
                            int H = _time / (24 * 60 * 60);
                            int h = (_time - H * 24 * 60 * 60) / (60 * 60);
                            int M = (_time / 60) % 60;
                            int S = _time % 60;
                            TimeLabel.text = OTManager.Get("gui_expirTimeHour", h.ToString(), M.ToString(), S.ToString());
                        }
                    }
                    break;
                case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FROM_CREATING:
                    int creatTime = TimeManager.instance.CaculateNowByCreatTime(_expireTime[0], getTime);
                    if (creatTime > 0)
                    {
                        if (creatTime > 24 * 60 * 60)
                        {
                            TimeLabel.text = OTManager.Get("expirTimeDay", (creatTime / (24 * 60 * 60)).ToString());
                        }
                        else
                        {
                            int H = creatTime / (24 * 60 * 60);
                            int h = (creatTime - H * 24 * 60 * 60) / (60 * 60);
                            int M = (creatTime / 60) % 60;
                            int S = creatTime % 60;
                            TimeLabel.text = OTManager.Get("gui_expirTimeHour", h.ToString(), M.ToString(), S.ToString());
                        }
                    }
                    break;
                default:
                    TimeLabel.text = string.Empty;
                    break;

            }
        }

    }

    public void OnDisable()
    {
        start = false;
    }
}
