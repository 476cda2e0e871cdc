/*
 * Popup for choosing a mine kind. The gold button sends SHOW_TREASURETYPEPANEL with 1 and the exp
 * button sends it with 2; the panel itself stays open after either choice. The close button and
 * the mask send the hide notification.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class TreasureSelectPanel : Panel
{
    #region 界面对象
    private UIButton _btnClose;
    private UIButton _btnGoldMine;
    private UIButton _btnExpMine;
    #endregion
  
    public TreasureSelectPanel()
    {
    }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnGoldMine = UIUtil.GetChildByName<UIButton>(gameObject, "btnGoldMine");
        _btnExpMine = UIUtil.GetChildByName<UIButton>(gameObject, "btnExpMine");
    }

    private void _InitListener()
    {
        // Handlers are assigned with =, so each listener holds only this panel's handler at this
        // point; _Dispose later removes them with -=.
        Pool.GetComponent<UIEventListener>(_btnClose).onClick = _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnGoldMine).onClick = _OnClickBtnGoldMine;
        Pool.GetComponent<UIEventListener>(_btnExpMine).onClick = _OnClickBtnExpMine;
        Pool.GetComponent<UIEventListener>(Mask).onClick = _OnClickBtnClose;
    }

    private void _OnClickBtnExpMine(GameObject go)
    {
        // The value travels as the notification body to whatever shows the type panel.
        int type = 2;
        Facade.Instance.SendNotification("SHOW_TREASURETYPEPANEL",type);
    }

    private void _OnClickBtnGoldMine(GameObject go)
    {
        int type = 1;
        Facade.Instance.SendNotification("SHOW_TREASURETYPEPANEL", type);
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASURESELECTPANEL");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnGoldMine).onClick -= _OnClickBtnGoldMine;
        Pool.GetComponent<UIEventListener>(_btnExpMine).onClick -= _OnClickBtnExpMine;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnClose;
    }
}
