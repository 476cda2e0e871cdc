/*
 * Popup listing guild frames in two stacked lists: frames whose ids are in the proxy's
 * guildFrameList are usable, and all other frame goods are shown locked. The lists are built once,
 * from _Init through _InitReference. Each row is a GuildMotifyFrameItem given its entry and lock
 * flag, and a mask click asks for the panel to hide.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;

public class GuildMotifyFramePanel : Panel
{
    Transform _conScroll;
    UILabel _txtCanUse;
    UILabel _txtNoUse;
    Phalanx _phalanxCanUse;
    Phalanx _phalanxNoUse;

    GuildProxy _proxy;

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnRemovePanel;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnRemovePanel;
    }

    void _OnRemovePanel(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_GUILD_MOTIFY_FRAME");
    }

    void _InitReference()
    {
        _conScroll = UIUtil.GetChildByName<Transform>(gameObject, "conScroll");
        _txtCanUse = UIUtil.GetChildByName<UILabel>(gameObject, "txtCanUse", true);
        _txtNoUse = UIUtil.GetChildByName<UILabel>(gameObject, "txtNoUse", true);
        _phalanxCanUse = UIUtil.GetChildByName<Phalanx>(gameObject, "conList", true);
        _phalanxNoUse = UIUtil.GetChildByName<Phalanx>(gameObject, "conList2", true);
        _proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        _UpdateContent();
    }

    void _UpdateContent()
    {
        GoodsEntity[] geList = ItemManager.instance.GetGoodsEntityList(ItemGoods.GoodsType.GOODS_TYPE_GUILD_FRAME);
        // With no frame goods nothing is laid out, not even the section labels.
        if (geList == null)
        {
            return;
        }

        // canUse stays the full list and is only searched by id below, while noUse loses every id
        // in guildFrameList.
        List<GoodsEntity> canUse = new List<GoodsEntity>(geList);
        List<GoodsEntity> noUse = new List<GoodsEntity>(geList);

        //S -> C   frame id
        foreach (var id in _proxy.guildFrameList)
        {
            // An id with no goods entry makes Find return null, and Remove(null) removes nothing
            // when the list holds no null.
            noUse.Remove(noUse.Find((GoodsEntity e) =>
            {
                return e.id == id;
            }));
        }

        _txtCanUse.text = OTManager.Get("can_use_frame");
        _txtNoUse.text = OTManager.Get("no_use_frame");

        // One column with a row for each id; 3 ids give 3 rows whether or not each id has a goods
        // entry.
        _phalanxCanUse.Reset(_proxy.guildFrameList.Length, 1, _proxy.guildFrameList.Length);
        _phalanxCanUse.template.SetActive(false);
        JZLocalize jz = _txtNoUse.gameObject.GetComponent<JZLocalize>();
        if (jz != null)
        {
            jz.reLocaltion = true;
        }

        Transform temp = _txtNoUse.transform;
        Vector3 tempPos = temp.localPosition;
        // Moves the locked header by one row spacing per usable row: 3 rows with spacing 100 shift
        // it 100 * 3 = 300 units along y, to below the usable list.
        temp.localPosition = tempPos - new Vector3(0, _phalanxCanUse.spacing * _phalanxCanUse.items.Count, Vector3.zero.z);

        _phalanxNoUse.Reset(noUse.Count, 1, noUse.Count);
        _phalanxNoUse.template.SetActive(false);
        Transform temp2 = _phalanxNoUse.transform;
        Vector3 tempPos2 = temp2.localPosition;
        // The locked list is shifted by the same amount, based on the usable list's spacing and
        // count.
        temp2.localPosition = tempPos2 - new Vector3(0, _phalanxCanUse.spacing * _phalanxCanUse.items.Count, Vector3.zero.z);

        for (int ind = 0; ind < _phalanxCanUse.items.Count; ind++)
        {
            // Each row looks up the entry for its id; an id with no entry passes null, and that
            // row keeps its previous content.
            _phalanxCanUse.Get<GuildMotifyFrameItem>(ind).UpdateContent(canUse.Find((GoodsEntity e) => 
            {
                return e.id == _proxy.guildFrameList[ind];
            }), false);
        }
        for (int ind = 0; ind < _phalanxNoUse.items.Count; ind++)
        {
            _phalanxNoUse.Get<GuildMotifyFrameItem>(ind).UpdateContent(noUse[ind], true);
        }
    }
}
