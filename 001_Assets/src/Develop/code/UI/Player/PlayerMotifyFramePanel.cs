/*
 * Frame picker popup. On init it splits all player-frame goods into owned frames, whose ids are in
 * PlayerProxy.frameList, and the rest. It then lays out two Phalanx grids and fills each cell
 * through PlayerMotifyFrameItem.UpdateContent. It depends on the 13111 reply already being cached
 * in the proxy, which PlayerProxy ensures by caching before sending the show notification. A mask
 * click plays the click sound and asks for the panel to be hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class PlayerMotifyFramePanel : Panel {
    private Transform _conScroll;

    private UILabel _txtCanUse;
    private UILabel _txtNoUse;

    private Phalanx _phalanxCanUse;
    private Phalanx _phalanxNoUse;
    
    private PlayerProxy _proxy;


    protected override void _PreStart() {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init() {
        _InitReference();
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnRemovePanel;
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnRemovePanel;
    }

    private void _OnRemovePanel(GameObject go) {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_MOTIFY_PLAYERFRAME_PANEL");
    }

    private void _InitReference() {
        _conScroll = UIUtil.GetChildByName<Transform>(gameObject, "conScroll");
        _txtCanUse = UIUtil.GetChildByName<UILabel>(gameObject, "txtCanUse");
        _txtNoUse = UIUtil.GetChildByName<UILabel>(gameObject, "txtNoUse");

        _phalanxCanUse = UIUtil.GetChildByName<Phalanx>(gameObject, "conList");
        _phalanxNoUse = UIUtil.GetChildByName<Phalanx>(gameObject, "conList2");

        _proxy = Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;

        _UpdateContent();
    }

    /// <summary>
    /// For goods ids 1 to 5 and frameList {2, 4}, the owned grid gets two cells (ids 2 and 4) and
    /// the locked grid gets three (1, 3 and 5).
    /// </summary>
    private void _UpdateContent() {
        GoodsEntity[] geArray = ItemManager.instance.GetGoodsEntityList(ItemGoods.GoodsType.GOODS_TYPE_PLAYER_FRAME);
        if (geArray == null)
            return;

        // The first copy stays complete and is used only for lookups by id; the second has each
        // owned id removed so that only locked frames remain.
        List<GoodsEntity> cangeleary = new List<GoodsEntity>(geArray);
        List<GoodsEntity> cannotgeleary = new List<GoodsEntity>(geArray);
        
        foreach (var id in _proxy.frameList) {
            cannotgeleary.Remove(cannotgeleary.Find((GoodsEntity e) => e.id == id));
        }

        _txtCanUse.text = OTManager.Get("can_use_frame");
        _txtNoUse.text = OTManager.Get("no_use_frame");

        // The owned grid is sized by the number of owned ids, not by how many matched a goods
        // entity.
        _phalanxCanUse.Reset(_proxy.frameList.Length, 1, _proxy.frameList.Length);
        _phalanxCanUse.template.SetActive(false);

        var jzTxtNoUse = _txtNoUse.gameObject.GetComponent<JZLocalize>();
        if (jzTxtNoUse != null)
        {
            jzTxtNoUse.reLocaltion = true;
        }

        // The second header and the locked grid move down by spacing times the owned cell count,
        // so the locked section sits below the owned one; with a spacing of 100 and 2 owned cells
        // both move down by 200.
        _txtNoUse.transform.localPosition -= new Vector3(0,_phalanxCanUse.spacing * _phalanxCanUse.items.Count,0);

        _phalanxNoUse.Reset(cannotgeleary.Count, 1, cannotgeleary.Count);
        _phalanxNoUse.template.SetActive(false);
        _phalanxNoUse.transform.localPosition -= new Vector3(0, _phalanxCanUse.spacing * _phalanxCanUse.items.Count, 0);

        for (int i = 0; i < _phalanxCanUse.items.Count; i++) {
            // Cell i shows the goods entity whose id equals frameList[i], so owned cells keep the
            // order of the server list.
            _phalanxCanUse.Get<PlayerMotifyFrameItem>(i).UpdateContent(cangeleary.Find((GoodsEntity e) => e.id == _proxy.frameList[i]), false);
        }

        for (int i = 0; i < _phalanxNoUse.items.Count; i++) {
            // Locked cells follow the goods-list order and are marked locked, which shows their
            // overlay and turns clicks into hints.
            _phalanxNoUse.Get<PlayerMotifyFrameItem>(i).UpdateContent(cannotgeleary[i], true);
        }
    }
}
