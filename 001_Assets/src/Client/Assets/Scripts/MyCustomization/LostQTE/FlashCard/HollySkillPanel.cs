/*
 * A tabbed panel that switches between the flash-card view and the Holly view. Each tab shows its
 * own root object, swaps the two tab button colors, and sends a PureMVC notification so the
 * matching content refreshes. Opening the panel resets the proxy's left time and selects the
 * flash-card tab. Closing it hides the 3D UI layer and the panel, and restores the town UI state.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class HollySkillPanel : Panel
{
    #region UIComponent
    private Layout_HollySkillPanel _mLayout;
    private Layout_HollySkillPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HollySkillPanel>();
            }
            return _mLayout;
        }
    }
    public UIButton btnFlashCard { get { return _layout.btnFlashCard; } }
    public UISprite imgFlashCard { get { return _layout.imgFlashCard; } }
    public UIButton btnHolly { get { return _layout.btnHolly; } }
    public UISprite imgHolly { get { return _layout.imgHolly; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public GameObject FlashCard { get { return _layout.FlashCard; } }
    public GameObject Holly { get { return _layout.Holly; } }
    #endregion

    private bool _isOpened = false;
    private LostQteProxy proxy
    {
        get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }
    protected override void _Init()
    {
        // These three click handlers are removed again in _Dispose.
        Pool.GetComponent<UIEventListener>(btnFlashCard).onClick += _OnClickBtnFlashCard;
        Pool.GetComponent<UIEventListener>(btnHolly).onClick += OnClickBtnHolly;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        // The proxy is asked for the show card ids once, during initialization, before any tab is
        // shown.
        proxy.GetShowCardIds();
    }

    protected override void _Opened()
    {
        base._Opened();
        // -1 is the same value CountDown writes when a countdown ends.
        proxy.FlashCardLeftTime = -1;
        _isOpened = true;
        _ShowFlashCard();
    }

    private void _OnClickBtnFlashCard(GameObject go)
    {
        _ShowFlashCard();
    }

    //显示闪卡面板
    private void _ShowFlashCard()
    {
        // The flash-card root is shown before SHOW_FLASH_CARD_PANEL is sent, so listeners update
        // content that is already active.
        FlashCard.SetActive(true);
        Holly.SetActive(false);
        imgFlashCard.color = UIUtil.BtnWrite;
        imgHolly.color = UIUtil.BtnGray;

        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_FLASH_CARD_PANEL");

    }
    //显示万魔殿面板
    private void OnClickBtnHolly(GameObject go)
    {
        FlashCard.SetActive(false);
        Holly.SetActive(true);
        imgFlashCard.color = UIUtil.BtnGray;
        imgHolly.color = UIUtil.BtnWrite;
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_LOST_QTE_PANEL");
    }
    private void OnClickBtnClose(GameObject go)
    {
        // The 3D UI layer is turned off before the hide and state notifications are sent, and the
        // proxy's isStartCoroutine flag is cleared.
        Scene.Instance.SetUILayer3DActive(false);
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_HOLLY_SKILL_PANEL");
        proxy.isStartCoroutine = false;
        PureMVC.Patterns.Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
    }

    protected override void _Dispose()
    {
        // HIDE_FLASH_CARD_FX is sent before the click handlers are removed.
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_FLASH_CARD_FX");
        Pool.GetComponent<UIEventListener>(btnFlashCard).onClick -= _OnClickBtnFlashCard;
        Pool.GetComponent<UIEventListener>(btnHolly).onClick -= OnClickBtnHolly;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
    }
}
