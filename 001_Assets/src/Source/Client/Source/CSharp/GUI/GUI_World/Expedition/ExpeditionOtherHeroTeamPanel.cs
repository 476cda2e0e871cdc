/*
 * Shows another player's team for one expedition level and lets the user go to battle against it.
 * All data comes from proxy.checkExpeditionHeroDateDown, so UpdateExpeditionOtherHeroTeamPanel
 * must run after the proxy holds that record and after _Init has cached the frame sprite. The
 * fight button opens the formation module with a callback, and only that callback's confirmation
 * sends the notification to enter battle. Close button and mask both send the same hide
 * notification; _Init adds the click hooks and _Dispose removes them.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;
public class ExpeditionOtherHeroTeamPanel : Panel
{
    
    private Layout_ExpeditionOtherHeroTeamPanel _mLayout;
    
    private UISprite _imgFrame;
    
    private string _unknowGuild;
    
    private Layout_ExpeditionOtherHeroTeamPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionOtherHeroTeamPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Looked up from the facade on every access rather than cached.
    /// </summary>
    public ExpeditionProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    public UIButton btnFight
    {
        get
        {
            return _layout.btnFight;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    public UILabel txtGuildName
    {
        get
        {
            return _layout.txtGuildName;
        }
    }

    public UILabel txtPlayerName
    {
        get
        {
            return _layout.txtPlayerName;
        }
    }

    public UILabel txtPlayerLevel
    {
        get
        {
            return _layout.txtPlayerLevel;
        }
    }

    public Phalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    public UISprite pngPlayerIcon
    {
        get
        {
            return _layout.pngPlayerIcon;
        }
    }

    protected override void _Init()
    {
        // Found by child name here because the layout exposes no frame field; the update method
        // writes to it.
        _imgFrame = UIUtil.GetChildByName<UISprite>(base.gameObject, "PlayerIcon_Frame", true);
        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnBtnFightClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnBtnFightClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        }
    }

    /// <summary>
    /// Closes like the close button but without playing a sound.
    /// </summary>
    private void _OnClickMask(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
    }

    private void _OnBtnFightClick(GameObject go)
    {
        Audio.PlayClickOk();
        // The battle is entered only when the formation panel confirms through
        // _OnFormationPanelFightBtnClick; type 3 is passed through as the formation mode.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation {
            type = 3, onConfirm = _OnFormationPanelFightBtnClick
        });
    }

    private void _OnFormationPanelFightBtnClick()
    {
        Facade.Instance.SendNotification("ENGER_EXPEDITION_DOTA");
    }

    public void UpdateExpeditionOtherHeroTeamPanel()
    {
        Debug.Log("proxy.checkExpeditionHeroDateDown.guildName" + proxy.checkExpeditionHeroDateDown.guildName + 1);
        // A null or empty guild name shows the unknown-guild text; otherwise the name is inserted
        // into the from-guild text.
        txtGuildName.text = string.IsNullOrEmpty(proxy.checkExpeditionHeroDateDown.guildName) ? OTManager.Get("Expedition_unknown_guild") : OTManager.Get("Expedition_from_guild", proxy.checkExpeditionHeroDateDown.guildName);
        UIUtil.SetPlayerIconSprite(pngPlayerIcon, proxy.checkExpeditionHeroDateDown.icon.ToString());
        _imgFrame.spriteName = ItemManager.instance.GetIconFromId(proxy.checkExpeditionHeroDateDown.frameId);
        // Shows level + 1 against a fixed 15, so a level of 4 with name "Ann" gives "Ann
        // (5/15)".
        txtPlayerName.text = string.Format("{0}   ({1}/15)", proxy.checkExpeditionHeroDateDown.playerName, proxy.checkExpeditionHeroDateDown.level + 1);
        txtPlayerLevel.text = proxy.checkExpeditionHeroDateDown.playerLevel.ToString();
        int totalHeroCount = proxy.checkExpeditionHeroDateDown.otherHeroList.Length;
        // The loop below indexes phalanx.items from 0 to totalHeroCount - 1, so after this call it
        // must hold at least that many items.
        phalanx.Reset(1, totalHeroCount, totalHeroCount);
        // Sum of every hero's current HP, used only to decide whether there is anything left to
        // fight.
        int totalHeroBlood = 0;
        for (int i = 0; i < totalHeroCount; i++)
        {
            Pool.GetComponent<ExpeditionHeroItem>(phalanx.items[i]).UpdateExpeditionHeroItem(proxy.checkExpeditionHeroDateDown.otherHeroList[i]);
            totalHeroBlood += proxy.checkExpeditionHeroDateDown.otherHeroList[i].heroCurrentHp;
        }
        // A sum of zero means no hero has HP left, so the fight button is hidden; any other total
        // shows it.
        if (totalHeroBlood == 0)
        {
            btnFight.gameObject.SetActive(false);
        }
        else
        {
            btnFight.gameObject.SetActive(true);
        }
    }
}
