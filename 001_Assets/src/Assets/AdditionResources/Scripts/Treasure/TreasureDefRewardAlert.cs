/*
 * Confirmation popup for a defence reward. It shows the energy amount from the first mine common
 * config entry, and on confirm sends the reward request for recordId, then raises a hide
 * notification. Clicking the mask counts as confirming.
 */
using UnityEngine;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net;
using NetProtocol;

public class TreasureDefRewardAlert : Panel {
    private UILabel _txtBreadNum;
    private UILabel _txtDes;
    private UISprite _imgBread;
    private UIButton _btnConfirm;

    /// <summary>
    /// Set by whoever opens the panel. Its value is sent as-is when the player confirms.
    /// </summary>
    public long recordId;

    protected override void _PreStart() {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init() {
        _InitReference();
        _InitListener();
        _UpdatePanel();
    }

    private void _InitReference() {
        // Passing true includes inactive children, so widgets under hidden nodes are still found.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        _txtBreadNum = UIUtil.GetComponentByName<UILabel>(labels, "txtBreadNum");
        _txtDes = UIUtil.GetComponentByName<UILabel>(labels, "txtDes");

        UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
        _imgBread = UIUtil.GetComponentByName<UISprite>(sprites, "imgBread");

        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
        _btnConfirm = UIUtil.GetComponentByName<UIButton>(buttons, "btnConfirm");
    }

    private void _InitListener() {
        Pool.GetComponent<UIEventListener>(_btnConfirm).onClick += _OnClickBtnConfirm;
        // Binding the mask to the same handler means closing by tapping outside also sends the
        // reward request.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickBtnConfirm;
    }

    private void _UpdatePanel() {
        _txtBreadNum.text = TPLManager.instance.mineCommonTplItem[0].atkEnergyRecovery.ToString();
    }

    private void _OnClickBtnConfirm(GameObject go) {
        ProtocolManager.Send(39011, recordId);
        Facade.Instance.SendNotification("HIDE_TREASUREDEFREWARD");
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(_btnConfirm).onClick -= _OnClickBtnConfirm;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnConfirm;
    }
}
