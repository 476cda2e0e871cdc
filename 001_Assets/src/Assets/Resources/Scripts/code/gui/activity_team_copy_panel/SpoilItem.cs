/*
 * One entry in the spoils distribution list. Assigning data redraws the name, counts, rank, apply
 * state and reward icon. Button handlers are attached in Start and removed in OnDestroy. The
 * detail button raises a notification carrying this same data object. The apply button uses the
 * same three-way choice as the queue panel and sends message 30208 with the goodID.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SpoilItem : MonoBehaviour,IAsynPhalanxItem<SpoilItemData> {

    private Layout_SpoilItem _mLayout;
    Layout_SpoilItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_SpoilItem>();
            }
            return _mLayout;
        }
    }
    
    SpoilItemData _data;

    GameObject reward { get { return _layout.reward; } }
    GameObject detail1 { get { return _layout.detail1; } }
    GameObject detail2 { get { return _layout.detail2; } }
    UILabel txtSpoilName { get { return _layout.txtSpoilName; } }
    UILabel txtSpoilNum { get { return _layout.txtSpoilNum; } }
    UILabel txtApplyNum { get { return _layout.txtApplyNum; } }
    UILabel txtPlayerRank { get { return _layout.txtPlayerRank; } }
    UILabel txtApply { get { return _layout.txtApply; } }
    UIButton btnDetail { get { return _layout.btnDetail; } }
    UIButton btnApply { get { return _layout.btnApply; } }
    GameObject greenMask { get { return _layout.greenMask; } }
    /// <summary>
    /// Redraws on every non-null assignment, so setting the same object again refreshes the row.
    /// </summary>
    public SpoilItemData data {
        get { return _data; }
        set {
            var cv = value;
            if (cv != _data) {
                _data = value;
            }
            if (_data != null) {
                UpdateItem();
            }
        }
    }

    /// <summary>
    /// Attached in Start rather than at data assignment, so each handler is added once per
    /// GameObject lifetime.
    /// </summary>
    void Start() {
        Pool.GetComponent<UIEventListener>(btnDetail).onClick += _OnClickDetail;
        Pool.GetComponent<UIEventListener>(btnApply).onClick += _OnClickApply;
    }

    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(btnDetail).onClick -= _OnClickDetail;
        Pool.GetComponent<UIEventListener>(btnApply).onClick -= _OnClickApply;
    }

    void UpdateItem() {
        // Used for the name label; the reward icon is filled separately below.
        GoodsEntity curEntity = ItemManager.instance.GetGoodsEntity(data.goodID);
        
        // The detail button appears only when at least one player has applied, for example
        // applyNum 1 or more.
        btnDetail.gameObject.SetActive(data.applyNum > 0);
        txtSpoilName.text = curEntity.goods_name;
        txtSpoilNum.text = OTManager.Get("gui_SD_leave",data.spoilNum.ToString());
        txtApplyNum.text = OTManager.Get("gui_SD_detail1",data.applyNum.ToString());
        txtPlayerRank.text = OTManager.Get("gui_SD_detail2",data.playerRank.ToString());

        // Same test as hasApplyID == 0 or hasApplyID != goodID. When this item is the applied one,
        // detail2, the btnapply2 label and the green mask show instead.
        if (data.hasApplyID == 0 || (data.hasApplyID != 0 && data.hasApplyID != data.goodID)) {
            detail1.SetActive(true);
            detail2.SetActive(false);
            txtApply.text = OTManager.Get("gui_SD_btnapply1");
            greenMask.SetActive(false);
        }
        else {
            detail1.SetActive(false);
            detail2.SetActive(true);
            txtApply.text = OTManager.Get("gui_SD_btnapply2");
            greenMask.SetActive(true);
        }
        
        // The reward slot shows a single unit of the item, whatever spoilNum is.
        GoodsSpec spoil = new GoodsSpec();
        spoil.goodsId = data.goodID;
        spoil.num = 1;
        Pool.GetComponent<NewActivityRewardItem>(reward).UpdateContent(spoil);
    }

    void _OnClickDetail(GameObject go) {
        Audio.PlayClickOk();
        // Passes this row's own SpoilItemData object as the notification body.
        Facade.Instance.SendNotification("SHOW_SPOIL_APPLICATIO_QUEUE_PANEL",data);
    }

    void _OnClickApply(GameObject go) {
        Audio.PlayClickOk();
        // 0 sends at once. A different applied id asks to confirm replacing it. A matching id asks
        // to confirm cancelling. Every path sends message 30208 with this goodID.
        if(data.hasApplyID == 0) {
            ProtocolManager.instance.SendMessage(30208,data.goodID);
        }
        else if(data.hasApplyID != data.goodID) {
            GoodsEntity curEntity = ItemManager.instance.GetGoodsEntity(data.goodID);
            GoodsEntity preEntity = ItemManager.instance.GetGoodsEntity(data.hasApplyID);
            var message = OTManager.Get("hint_apply_another",preEntity.goods_name,data.playerRank.ToString(),curEntity.goods_name);
            Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(message,()=> {
                ProtocolManager.instance.SendMessage(30208,data.goodID);
            },null);
        }
        else {
            GoodsEntity curEntity = ItemManager.instance.GetGoodsEntity(data.goodID);
            var message = OTManager.Get("hint_apply_cancel",curEntity.goods_name,data.playerRank.ToString());
            Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(message,()=> {
                ProtocolManager.instance.SendMessage(30208,data.goodID);
            },null);
        }
    }
}
