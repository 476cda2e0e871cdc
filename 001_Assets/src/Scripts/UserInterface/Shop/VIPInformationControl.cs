/*
 * Drives a paged VIP benefits view in the shop. m_iIndex is a zero-based page that shows VIP level
 * m_iIndex + 1 with its description, a gift with original and current price, and its reward items.
 * Awake sets up page 0 and the button handlers, Init jumps to a given page, and the forward and
 * backward buttons move one page at a time. Each page change rebuilds the labels, the button
 * visibility and the gift section. Buying a gift asks for confirmation and sends the level to the
 * server, and the view then stays on that page through the next Init.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class VIPInformationControl : MonoBehaviour
{
    /// <summary>
    /// Looks up the layout component on first use and caches it; every widget property below reads
    /// through it.
    /// </summary>
    private Layout_VIPInformationControl _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_VIPInformationControl>();
            }

            return _mLayout;
        }
    }
    private Layout_VIPInformationControl _mLayout = null;

   
    public UIButton m_btnForward
    {
        get { return _layout.m_btnForward; }
    }

    public UIButton m_btnBackward
    {
        get { return _layout.m_btnBackward; }
    }

    public UILabel m_labInformation
    {
        get { return _layout.m_labInformation; }
    }
    public UILabel m_labTitle
    {
        get { return _layout.m_labTitle; }
    }
    public UILabel m_labForward
    {
        get { return _layout.m_labForward; }
    }

    public UILabel m_labBackward
    {
        get { return _layout.m_labBackward; }
    }
    public UIButton m_btnBuyGift
    {
        get { return _layout.m_btnBuyGift; }
    }
    public UILabel m_labTitleIntroduction
    {
        get { return _layout.m_labTitleIntroduction; }
    }
    public UILabel m_labOriginalValue
    {
        get { return _layout.m_labOriginalValue; }
    }
    public UILabel m_labCurrentValue
    {
        get { return _layout.m_labCurrentValue; }
    }
    public UILabel m_labBuyBtnText
    {
        get { return _layout.m_labBuyBtnText; }
    }

    public PhalanxBox rewards
    {
        get { return _layout.rewards; }
    }

    /// <summary>
    /// m_iMaxIndex is the number of introduction entries, and forward stops at its last index.
    /// </summary>
    private int m_iIndex;
    private int m_iMaxIndex;
    
    private List<VIPIntroduction> m_InformationList;
    private VipTplItem[] m_VipTplItems;
    
    private string _checkVipLevel;
	/// <summary>
	/// Set once a gift purchase is confirmed, so the next Init keeps the current page instead of
	/// jumping to initIndex.
	/// </summary>
	private bool isBuyingGift = false;
    void Awake()
    {
        m_iIndex = 0;
        m_labTitle.text = OTManager.Get("shop_vip_des", (m_iIndex + 1).ToString());
        _checkVipLevel = OTManager.Get("shop_check_vip_privilege");
        m_btnForward.gameObject.SetActive(true);
        m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
        m_InformationList = new List<VIPIntroduction>();
        m_InformationList = VipIntroductionManager.Instance.VipIntroductionList;
        m_VipTplItems = TPLManager.instance.vipTplItems;
        // Only the page 0 text and buttons are set here; the gift section is filled when Init or a
        // page button runs.
        m_iMaxIndex = m_InformationList.Count;
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;
        m_btnBackward.gameObject.SetActive(false);

        Pool.GetComponent<UIEventListener>(m_btnForward).onClick += _OnClickForward;
        Pool.GetComponent<UIEventListener>(m_btnBackward).onClick += _OnClickBackward;
        Pool.GetComponent<UIEventListener>(m_btnBuyGift).onClick += _OnClickBuyGiftBtn;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(m_btnForward).onClick -= _OnClickForward;
        Pool.GetComponent<UIEventListener>(m_btnBackward).onClick -= _OnClickBackward;
        Pool.GetComponent<UIEventListener>(m_btnBuyGift).onClick -= _OnClickBuyGiftBtn;
    }

    public void Init(int initIndex)
    {
		// After a purchase, the call that refreshes the view goes through Init again; keeping
		// m_iIndex leaves the bought page on screen, and the flag is cleared for later calls.
		if(!isBuyingGift){
        	m_iIndex = initIndex;
		} else {
			isBuyingGift = false;
		}
        m_labTitle.text = OTManager.Get("shop_vip_des", (m_iIndex + 1).ToString());
        m_InformationList = VipIntroductionManager.Instance.VipIntroductionList; 
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;
        // Page 0 hides backward and page 14 hides forward. The forward label names the next level
        // (index + 2) and the backward label the previous one (index): at index 3 the title shows
        // VIP 4, forward shows 5 and backward shows 3.
        switch (m_iIndex)
        {
            case 0:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(false);
                break;

            case 14:
                m_btnForward.gameObject.SetActive(false);
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;

            default:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;
        }
        _UpateGifts(m_iIndex);
    }

    void _OnClickBackward(GameObject go)
    {
        // Clamped at 0 so an extra click cannot move before the first page.
        if (m_iIndex > 0)
        {
            m_iIndex = m_iIndex - 1;
        }

        m_labTitle.text = OTManager.Get("shop_vip_des", (m_iIndex + 1).ToString());
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;

        switch (m_iIndex)
        {
            case 0:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(false);
                break;

            case 14:
                m_btnForward.gameObject.SetActive(false);
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;

            default:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text =  _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;
        }
        _UpateGifts(m_iIndex);
    }
      
    void _OnClickForward(GameObject go)
    {
        // Clamped at the last introduction entry; with 15 entries index 14 is the last page, the
        // case that hides the forward button.
        if (m_iIndex < m_iMaxIndex - 1)
        {
            m_iIndex = m_iIndex + 1;
        }
        m_labTitle.text = OTManager.Get("shop_vip_des", (m_iIndex + 1).ToString());
        m_labInformation.text = m_InformationList[m_iIndex].Vip_Introduction;
        switch (m_iIndex)
        {
            case 0:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(false);
                break;

            case 14:
                m_btnForward.gameObject.SetActive(false);
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;

            default:
                m_btnForward.gameObject.SetActive(true);
                m_labForward.text = _checkVipLevel + (m_iIndex + 2).ToString();
                m_btnBackward.gameObject.SetActive(true);
                m_labBackward.text = _checkVipLevel + m_iIndex.ToString();
                break;
        }
        _UpateGifts(m_iIndex);
    }

    void _UpateGifts(int index)
    {
        m_labTitleIntroduction.text = OTManager.Get("gui_BDP_vip_title", (index + 1).ToString());
        // Template entries are offset by one: page index i reads m_VipTplItems[i + 1], the same
        // number shown as the VIP level.
        m_labOriginalValue.text = m_VipTplItems[index + 1].gift_original_cost.ToString();
        m_labCurrentValue.text = m_VipTplItems[index + 1].gift_current_cost.ToString();
        var itemList = m_VipTplItems[index + 1].items;
        // The grid is resized to one cell per item, and the loop then fills each cell from the
        // item at the same position.
        rewards.Reset(1, itemList.Length, itemList.Length);
			for (int i = 0; i < rewards.items.Count; ++i)
			{
                Pool.GetComponent<NewActivityRewardItem>(rewards.items[i]).UpdateContent(itemList[i]);
			}

        // A level above the player's VIP gets a gray buy button, a reachable level not yet claimed
        // gets a white buy button, and a claimed level gets gray with the bought text. The click
        // handler repeats these checks itself.
        if ((index + 1) > PlayerManager.me.playerVipLevel)
        {
            UIUtil.SetButtonColor(m_btnBuyGift, UIUtil.GrayColor);
            m_labBuyBtnText.text = OTManager.Get("gui_BDP_btn_buy");
        }
        else if (_IsUnGetRewards(index + 1))
        {
            UIUtil.SetButtonColor(m_btnBuyGift, UIUtil.BtnWrite);
            m_labBuyBtnText.text = OTManager.Get("gui_BDP_btn_buy");
        }
        else
        {
            UIUtil.SetButtonColor(m_btnBuyGift, UIUtil.GrayColor);
            
            m_labBuyBtnText.text = OTManager.Get("gui_BDP_btn_havebought");
        }
    }

    bool _IsUnGetRewards(int vipLevel)
    {
        // Linear scan of the claimed VIP levels; an empty array means every level counts as
        // unclaimed.
        var vipReward = PlayerManager.instance.vipRewardHasGetInfos;
        bool isUnGet = true;

        for (int i = 0; i < vipReward.Length; ++i)
        {
            if (vipReward[i] == vipLevel)
            {
                isUnGet = false;
                break;
            }
        }
        return isUnGet;
    }

    void _OnClickBuyGiftBtn(GameObject go)
    {
        // A level above the player's VIP only shows a hint, a claimed level shows the bought hint,
        // and an unclaimed reachable level opens an alert.
        if ((m_iIndex + 1) > PlayerManager.me.playerVipLevel)
        {
            Hint.Show(OTManager.Get("gui_BDP_vip_buy_hint", (m_iIndex + 1).ToString()));
        }
        else
        {
            if (_IsUnGetRewards(m_iIndex + 1))
            {
                // With enough diamonds, the alert names the cost and, on confirm, sends message
                // 13119 with the level as a byte. Without enough, confirming sends
                // CHANGE_SHOP_VIEW instead.
                if (PlayerManager.me.playerDiamond >= m_VipTplItems[m_iIndex + 1].gift_current_cost)
                {
                    Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("gui_buy_vip_bonus", m_VipTplItems[m_iIndex + 1].gift_current_cost.ToString(), (m_iIndex + 1).ToString()), () =>
                    {
                        ProtocolManager.instance.SendMessage(13119, (byte)(m_iIndex + 1));
						isBuyingGift = true;
                    }, null);
                }
                else
                {
                    Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("diamond_not_enough"),
                    () =>
                    {
                        Facade.Instance.SendNotification("CHANGE_SHOP_VIEW");
                    }, null);
                }
            }
            else
            {
                Hint.Show(OTManager.Get("gui_BDP_vip_bought_hint"));
            }
        }
    }
}
