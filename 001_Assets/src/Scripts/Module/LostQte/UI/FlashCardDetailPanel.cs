/*
 * Shows one card in detail. On init it hides the card effects in the skill panel and hooks the
 * close handler to the card button and, when present, to the mask. Closing restores those effects
 * if the skill panel is still open, turns off the 3D UI layer and closes this panel.
 * UpdateDetailFlashCard is called by the mediator with a card id and spawns that card's effect
 * from the pool as a child of this panel.
 */
using Basic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class FlashCardDetailPanel : Panel
{
    private Layout_FlashCardDetailPanel _mLayout;
    private Layout_FlashCardDetailPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCardDetailPanel>();
            }

            return _mLayout;
        }
    }


    /// <summary>
    /// Each spawned effect is placed 5.2 along local z, scaled 0.01 on x and y, and flattened to 0
    /// on z.
    /// </summary>
    private Vector3 _localPosition = new Vector3(0, 0, 5.2f);
    private Vector3 _localScale = new Vector3(0.01f, 0.01f, 0);

    public UIButton btnCard
    {
        get { return _layout.btnCard; }
    }


    private LostQteProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }

    protected override void _Init()
    {
        Facade.Instance.SendNotification(LostQteNotes.HIDE_FLASH_CARD_FX);

        Pool.GetComponent<UIEventListener>(btnCard).onClick += _OnClickClose;
        // When there is no mask, only the card button closes the panel.
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        }

    }

    void _OnClickClose(GameObject go)
    {
        
        // Effects are restored only if the skill panel still exists, because the mediator's
        // SHOW_FLASH_CARD_FX handler needs the cached flash-card panel.
        if (UIUtil.GetPanel<HollySkillPanel>() != null)
        {
            Facade.Instance.SendNotification(LostQteNotes.SHOW_FLASH_CARD_FX);
        }

        Scene.Instance.SetUILayer3DActive(false);
        ToClosePanel();
    }

    public void UpdateDetailFlashCard(int cardId)
    {
        // The template lookup returns null for an unknown id, so reading fxName would throw. The
        // lookup also rewrites the template's localized texts.
        string _fxName = proxy.GetFlashCardMsgFromTPL(cardId).fxName;

        // Only these five effect names spawn anything, each under the same pool name it matched.
        // Any other fxName leaves the panel without an effect.
        switch (_fxName)
        {
            case "FX_aErTuiMiSi":
                Pool.Get("FX_aErTuiMiSi", transform, _localPosition,Quaternion.identity, _localScale);
                break;
            case "FX_WaErJiLi":
                Pool.Get("FX_WaErJiLi", transform, _localPosition, Quaternion.identity, _localScale);
                break;
            case "FX_TuiYa":
                Pool.Get("FX_TuiYa", transform, _localPosition, Quaternion.identity, _localScale);
                break;
            case "FX_PanDuoLa":
                Pool.Get("FX_PanDuoLa", transform, _localPosition,Quaternion.identity, _localScale);
                break;
            case "FX_SiJiaDi":
                Pool.Get("FX_SiJiaDi", transform, _localPosition,Quaternion.identity, _localScale);
                break;
        }
    }
}
