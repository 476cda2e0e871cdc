/*
 * PVP reward window that closes through both its close button and its background mask, and
 * refreshes its PVPRewardItem each time it opens. Closing sends HIDE_PVP_REWARD_PANEL rather than
 * recycling the window itself.
 */
using UnityEngine;
/// <summary>
/// PVP奖励界面
/// </summary>
public class PVPRewardPanel : Panel {
    private Layout_PVPRewardPanel _mLayout;
    private Layout_PVPRewardPanel _layout {
        get{
            if (_mLayout == null){
                _mLayout = GetComponent<Layout_PVPRewardPanel>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy {
        get {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UIButton btnClose {
        get {
            return _layout.btnClose;
        }
    }

    private PVPRewardItem _item;
    /// <summary>
    /// Resolved from the layout's item object on first use and then cached.
    /// </summary>
    public PVPRewardItem item {
        get {
            if (_item == null) {
                _item = Pool.GetComponent<PVPRewardItem>(_layout.item);
            }
            return _item;
        }
    }

    // 初始化
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        // The mask shares the close handler, so clicking outside the window closes it too.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnBtnCloseClick;
    }

    // 回收
    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnBtnCloseClick;
    }

    protected override void _Opened() {
        base._Opened();
        // Done in _Opened so the rewards are read again whenever the window is shown.
        item.UpdatePVPRewardItem();
    }

    // 关闭点击回调
    private void _OnBtnCloseClick(GameObject go) {
        Audio.PlayClickClose();
        PureMVC.Patterns.Facade.Instance.SendNotification(PVPNote.HIDE_PVP_REWARD_PANEL);
    }
}
