/*
 * Fades a notice label and its background out over time. Each frame subtracts the elapsed time
 * from a countdown. While the countdown is positive, both widgets get the same alpha, taken from
 * the share of MaxTime left; once it runs out, both are hidden.
 */
using UnityEngine;

public class EnchantingControl : MonoBehaviour
{
    private const float MaxTime = 3f;
    private UISprite _txtNoticeBG;
    private UILabel _txtNotice;
    private float m_fEnableTime = MaxTime;

    public UISprite M_txtNoticeBG
    {
        get
        {
            if (_txtNoticeBG == null)
            {
                _txtNoticeBG = UIUtil.GetChildByName<UISprite>(gameObject, "txtNoticeBG", true);
            }
            return _txtNoticeBG;
        }
    }

    public UILabel m_txtNotice
    {
        get
        {
            if (_txtNotice == null)
            {
                _txtNotice = UIUtil.GetChildByName<UILabel>(gameObject, "txtNotice", true);
            }
            return _txtNotice;
        }
    }

    public void Reset()
    {
        // Restarts the fade, and Update uses the new value on the next frame.
        m_fEnableTime = 4f;
    }

    void Update()
    {
        m_fEnableTime -= Time.deltaTime;
        if (m_fEnableTime > 0f)
        {
            // With 1.5 s left, alpha is 0.1 + 1.5/3 = 0.6.
            float alpha = 0.1f + Mathf.Max(m_fEnableTime / MaxTime, 0f);
            m_txtNotice.alpha = alpha;
            M_txtNoticeBG.alpha = alpha;
        }
        else
        {
            m_txtNotice.alpha = 0f;
            M_txtNoticeBG.alpha = 0f;
        }
    }
}
