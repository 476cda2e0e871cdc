/*
 * Shows a shop speech bubble for a limited time: Reset fills the label from ShopBossSpeakManager,
 * sizes the background to fit, and restarts a four-second countdown, while Update fades sprite and
 * label together and deactivates the whole object once the countdown runs out.
 */
using UnityEngine;

public class ShopBossSpeakControl : MonoBehaviour
{
    const float MaxTime = 3.0f;

    private UISprite _spSpeakBg;
    public UISprite m_spSpeakBg
    {
        get
        {
            if (_spSpeakBg == null)
            {
                _spSpeakBg = UIUtil.GetChildByName<UISprite>(this.gameObject, "imgSpeakbg", true);
            }
            return _spSpeakBg;
        }
    }

    public UILabel _labSpeakText;
    public UILabel m_labSpeakText
    {
        get
        {
            if (_labSpeakText == null)
            {
                _labSpeakText = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtSpeak", true);
            }
            return _labSpeakText;
        }
    }

    float m_fEnableTime;

    public Vector2 offset = new Vector2(50f, 60f);
    public void Reset(ShopCommodity.ShopType type, ShopBossSpeakManager.SpeakType speakType, bool ignoreSpeak = false)
    {
        var szSpeakText = ShopBossSpeakManager.Instance.GetSpeak(type, speakType, ignoreSpeak);
        m_fEnableTime = 4.0f;
        m_labSpeakText.text = szSpeakText;
        int withSize = (int)m_labSpeakText.localSize.x;
        // The background is the label width plus offset.x by the label height plus offset.y, so
        // with the default offset a 200x30 label gets a 250x90 background.
        m_spSpeakBg.SetDimensions((int)(withSize + offset.x), (int)(m_labSpeakText.height + offset.y));
    }

    public void Reset()
    {
        // Restarts the countdown only; text and background size stay as they were.
        m_fEnableTime = 4.0f;
    }

    void Update()
    {
        m_fEnableTime -= Time.deltaTime;
        if (m_fEnableTime > 0)
        {
            // With 1.5 seconds left alpha is 0.1 + 0.5 = 0.6; during the first second the ratio is
            // above 1, so alpha exceeds 1.
            float alpha = 0.1f + Mathf.Max(m_fEnableTime / MaxTime, 0f);
            m_spSpeakBg.alpha = alpha;
            m_labSpeakText.alpha = alpha;
        }
        else
        {
            transform.gameObject.SetActive(false);
        }
    }
}
