/*
 * Guild mercenary panel with two tabs, one showing every guild mercenary in a three-column grid
 * and one showing the player's dispatch slots. _Init resolves the child widgets, hooks the button
 * clicks, outlines the All tab, subscribes to UPDATE_GUILD_MERCENARY on GuildManager and sends two
 * requests, but draws nothing itself. UpdateContent reads _showAll to pick a view and fills it
 * from GuildManager's lists. The My tab redraws at once, while the All tab only sends
 * GET_ALL_MERCENARIES. _Dispose removes each listener that _Init added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;

public class GuildMercenaryPanel : Panel
{
    UIButton _btnClose;
    UIButton _btnMyMercenaries;
    UIButton _btnAllMercenaries;
    UISprite _imgBtnMy;
    UISprite _imgBtnAll;

    AsynPhalanx _phxAllMercenaries;
    UILabel _txtAllMercenaries;

    AsynPhalanx _phxMyMercenaries;
    UILabel _txtMyMercenaries;
    UIButton _btnDesc;
    UIButton _btnDispatch;

    Component _myMercenaries;
    Component _allMercenaries;

    MutualDepthController _layerManager;

    /// <summary>
    /// Chooses the view UpdateContent draws; it starts true to match the outline that _Init puts on
    /// the All tab.
    /// </summary>
    bool _showAll = true;

    /// <summary>
    /// Looked up from the facade on every access rather than cached.
    /// </summary>
    GuildProxy _proxy { get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; } }

    protected override void _PreStart() 
    {
        hasMask = true;
    }

    protected override void _Init()
    {
        // _InitReference must run first, because the listener and layer-manager setup use the
        // widgets it resolves, and _InitLayerManager must come before the Outline call.
        _InitReference();
        _InitListener();
        _InitLayerManager();
        _layerManager.Outline(_imgBtnAll, 10, true);
        // Apart from the My tab click, UpdateContent is reached only through this event; the same
        // event name and handler are removed in _Dispose.
        EventManager.instance.AddEventListener<Action>(GuildManager.instance, "UPDATE_GUILD_MERCENARY", UpdateContent, false, false);
        // Both requests carry no payload; the panel stays empty until UPDATE_GUILD_MERCENARY fires
        // or the My tab is clicked.
        ProtocolManager.Send(30201, null);
        ProtocolManager.Send(64058, null);
    }
    void _InitReference()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject,  "btnClose");
        _btnMyMercenaries = UIUtil.GetChildByName<UIButton>(gameObject,  "btnMyMercenaries", true);
        // The Sprite children of the two tab buttons are what the layer manager outlines, not the
        // buttons themselves.
        _imgBtnMy = UIUtil.GetChildByName<UISprite>(_btnMyMercenaries.gameObject, "Sprite", true);
        _btnAllMercenaries = UIUtil.GetChildByName<UIButton>(gameObject,  "btnAllMercenaries", true);
        _imgBtnAll = UIUtil.GetChildByName<UISprite>(_btnAllMercenaries.gameObject, "Sprite", true);
        // The two containers are switched as whole views, and each grid, label and button below is
        // resolved inside its own container.
        _allMercenaries = UIUtil.GetChildByName<Component>(gameObject, "AllMercenaries");
        _phxAllMercenaries = UIUtil.GetChildByName<AsynPhalanx>(_allMercenaries.gameObject, "phxAllMercenaries", true);
        _txtAllMercenaries = UIUtil.GetChildByName<UILabel>(_allMercenaries.gameObject, "txtAllMercenaries", true);
        _myMercenaries = UIUtil.GetChildByName<Component>(gameObject, "MyMercenaries");
        _phxMyMercenaries = UIUtil.GetChildByName<AsynPhalanx>(_myMercenaries.gameObject, "phxMyMercenaries", true);
        _txtMyMercenaries = UIUtil.GetChildByName<UILabel>(_myMercenaries.gameObject, "txtMyMercenary", true);
        _btnDesc = UIUtil.GetChildByName<UIButton>(_myMercenaries.gameObject, "btnDesc", true);
        _btnDispatch = UIUtil.GetChildByName<UIButton>(_myMercenaries.gameObject, "btnDispatch", true);
    }

    void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnMyMercenaries).onClick += _OnClickBtnMyMercenaries;
        Pool.GetComponent<UIEventListener>(_btnAllMercenaries).onClick += _OnClickBtnAllMercenaries;
        Pool.GetComponent<UIEventListener>(_btnDesc).onClick += _OnClickBtnDesc;
        Pool.GetComponent<UIEventListener>(_btnDispatch).onClick += _OnClickBtnDispatch;
    }

    void _InitLayerManager()
    {
        // Both tab sprites are registered with the same arguments; each tab click then calls
        // Outline on its own sprite.
        _layerManager = new MutualDepthController();
        _layerManager.Add(_imgBtnMy, "an_xuanxiang_2", 0);
        _layerManager.Add(_imgBtnAll, "an_xuanxiang_2", 0);
    }

    protected override void _Dispose()
    {
        // Mirrors _InitListener and the event subscription in _Init, so a disposed panel gets no
        // more clicks or updates.
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnMyMercenaries).onClick -= _OnClickBtnMyMercenaries;
        Pool.GetComponent<UIEventListener>(_btnAllMercenaries).onClick -= _OnClickBtnAllMercenaries;
        Pool.GetComponent<UIEventListener>(_btnDesc).onClick -= _OnClickBtnDesc;
        Pool.GetComponent<UIEventListener>(_btnDispatch).onClick -= _OnClickBtnDispatch;
        EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, "UPDATE_GUILD_MERCENARY", UpdateContent);
    }

    void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_MERCENARY_PANEL");
    }

    void _OnClickBtnMyMercenaries(GameObject go)
    {
        // Redraws at once from GuildManager's current lists, whereas the All tab does not redraw
        // in its own handler.
        _showAll = false;
        UpdateContent();
        _layerManager.Outline(_imgBtnMy, 10, true);
    }

    void _OnClickBtnAllMercenaries(GameObject go)
    {
        // The flag is set before the notification, so any UpdateContent that follows draws the all
        // view.
        _showAll = true;
        _layerManager.Outline(_imgBtnAll, 10, true);
        Facade.Instance.SendNotification("GET_ALL_MERCENARIES");
    }

    void _OnClickBtnDesc(GameObject go)
    {
        string tips = "gui_GMP_desc";
        string promote = "guild_mercenary_desc";
        Pool.GetUI<DescPanel>("GUI_DescPanel").UpdateDescPanel(tips, promote);
    }

    void _OnClickBtnDispatch(GameObject go)
    {
        // Dispatch is refused once the dispatched count reaches mercenaryMaxAmount; with a maximum
        // of 3 and three dispatched, a hint is shown instead of the selection panel.
        if (GuildManager.instance.myMercenaries.Count >= GuildManager.instance.mercenaryMaxAmount)
        {
            string tip = OTManager.Get("no_position_for_dispatching");
            Hint.Show(tip);
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_SELECT_MERCENARY_PANEL");
        }
    }

    public void UpdateContent()
    {
        if (_showAll)
        {
            UpdateContentAsAll();
        }
        else
        {
            UpdateContentAsMine();
        }
    }

    void UpdateContentAsAll()
    {
        // Only one container is active at a time, and the enabled states below disable the tab
        // that is already showing.
        _myMercenaries.gameObject.SetActive(false);
        _allMercenaries.gameObject.SetActive(true);

        NetProtocol.GuildMercenaryDown[] allMercenaries = GuildManager.instance.allMercenaries;
        // Ceiling division for three columns: 7 mercenaries give (7 + 2) / 3 = 3 rows, 6 give 2
        // and 0 give 0.
        int row = (allMercenaries.Length + 2) / 3;
        _phxAllMercenaries.Build<GuildAllMercenaryItem, NetProtocol.GuildMercenaryDown>(row, 3, allMercenaries);

        _btnAllMercenaries.isEnabled = false;
        _btnMyMercenaries.isEnabled = true;
    }

    void UpdateContentAsMine()
    {
        _myMercenaries.gameObject.SetActive(true);
        _allMercenaries.gameObject.SetActive(false);

        // Sized to mercenaryMaxAmount so every slot gets a row; entries past the dispatched count
        // stay null, and GuildMyMercenaryItem draws those as empty dispatch slots.
        NetProtocol.GuildMercenaryDown[] allMercenaries = new NetProtocol.GuildMercenaryDown[GuildManager.instance.mercenaryMaxAmount];
        List<NetProtocol.GuildMercenaryDown> myMercenaries = GuildManager.instance.myMercenaries;
        
        // With 2 dispatched out of 5, the text receives "2" and "5".
        _txtMyMercenaries.text = OTManager.instance.GetOT("dispatch_amount", myMercenaries.Count.ToString(), GuildManager.instance.mercenaryMaxAmount.ToString());
        // Requires myMercenaries.Count to be no more than mercenaryMaxAmount, since List.CopyTo
        // throws when the target array is too short.
        myMercenaries.CopyTo(allMercenaries, 0);
        // One column with a row for each slot.
        _phxMyMercenaries.Build<GuildMyMercenaryItem, NetProtocol.GuildMercenaryDown>(GuildManager.instance.mercenaryMaxAmount, 1, allMercenaries);

        _btnAllMercenaries.isEnabled = true;
        _btnMyMercenaries.isEnabled = false;
    }
}
