/*
 * Shows a popup that congratulates the player on a top-three contribution rank. UpdateContent
 * picks a rank sprite and a localized suffix from down.myInfo.rank_index. _Init finds the widgets
 * and hooks the mask click, which closes the panel. _Dispose removes that hook before the base
 * class disposes.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class GuildContributeRankTop3TipsPanel : Panel 
{
    UILabel _txtCongratlations;
    UILabel _txtRank;
    UILabel _txtTips;
    UISprite _imgRank;

	protected override void _PreStart()
    {
        this.isPopup = true;
        this.hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    void _InitReference()
    {
        _txtCongratlations = UIUtil.GetChildByName<UILabel>(gameObject, "txtCongratlations");
        _txtRank = UIUtil.GetChildByName<UILabel>(gameObject, "txtRank");
        _txtTips = UIUtil.GetChildByName<UILabel>(gameObject, "txtTips");
        _imgRank = UIUtil.GetChildByName<UISprite>(gameObject, "imgRank");
    }

    protected override void _Dispose()
    {
        // Detaches the mask handler added in _InitListener, then lets the base panel run its own
        // disposal.
        Pool.GetComponent<UIEventListener>(this.Mask).onClick -= _OnClickMask;
		base._Dispose();
	}

    void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(this.Mask).onClick += _OnClickMask;
    }


    /// <summary>
    /// down.myInfo must be set. Example: rank 2 picks sprite "pt_cheng_2" and the "suffix_second"
    /// text. Any rank outside 1 to 3 clears both the sprite and the text.
    /// </summary>
    public void UpdateContent(Guild_rankDown down)
    {
        switch (down.myInfo.rank_index)
	    {
            case 1:
                _imgRank.spriteName = "pt_cheng_1";
                _txtRank.text = OTManager.Get("suffix_first");
                break;
            case 2:
                 _imgRank.spriteName = "pt_cheng_2";
                _txtRank.text = OTManager.Get("suffix_second");
                break;
            case 3:
                _imgRank.spriteName = "pt_cheng_3";
                _txtRank.text = OTManager.Get("suffix_thrid");
                break;
            default:
                 _imgRank.spriteName = string.Empty;
                _txtRank.text = string.Empty;
                break;
        }

    }
    /// <summary>
    /// Clicking the dim mask outside the content is the way this popup closes.
    /// </summary>
    void _OnClickMask(GameObject go)
    {
        base.ToClosePanel();
    }
}
