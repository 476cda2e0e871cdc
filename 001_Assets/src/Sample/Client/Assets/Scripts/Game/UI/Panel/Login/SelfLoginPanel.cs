/*
 * Masked popup that toggles between a register container and a login container. The login button
 * runs and clears a one-shot callback set by RegistOnClose, then returns the panel to the pool.
 * _Init finds references by child name before subscribing listeners, and _Dispose removes the same
 * handlers from the same buttons.
 */
using UnityEngine;
using System;

public class SelfLoginPanel : Panel
{
    private UISprite _imgRegisterBg;
    private UIButton _btnCloseRegister;
    private Transform _conRegister;
    private Transform _conLogin;

    private UILabel _txtExistUser;//已有账号
    private UILabel _txtRegister;//快速注册
    private UILabel _txtMailFindUser;//邮箱找回账号
    private UILabel _txtBindMail;//绑定/更换邮箱
    private UIButton _btnExistUser;
    private UIButton _btnRegister;
    private UIButton _btnMailFindUser;
    private UIButton _btnBindMail;

    private UILabel _txtUser;//账号
    private UILabel _txtPass;//密码
    private UIButton _btnLogin;
    private UIButton _btnBack;

    private Action _onClose;

    protected override void _PreStart()
    {
        // Marks the panel as a popup with a mask, flags held by the base Panel.
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        // References come first because _InitListener subscribes on the buttons those lookups
        // fill.
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        _imgRegisterBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgRegisterBg");
        _btnCloseRegister = UIUtil.GetChildByName<UIButton>(gameObject, "btnCloseRegister");
        _conRegister = UIUtil.GetChildByName<Transform>(gameObject, "conRegister");
        _conLogin = UIUtil.GetChildByName<Transform>(gameObject, "conLogin");
        // Passing true includes inactive children, so labels inside a hidden container are still
        // found.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        _txtExistUser = UIUtil.GetComponentByName<UILabel>(labels, "txtExistUser");
        _txtRegister = UIUtil.GetComponentByName<UILabel>(labels, "txtRegister");
        _txtMailFindUser = UIUtil.GetComponentByName<UILabel>(labels, "txtMailFindUser");
        _txtBindMail = UIUtil.GetComponentByName<UILabel>(labels, "txtBindMail");
        // Buttons and input labels pass an extra true argument to GetChildByName, while the
        // containers and close button above do not.
        _btnExistUser = UIUtil.GetChildByName<UIButton>(gameObject, "btnExistUser", true);
        _btnRegister = UIUtil.GetChildByName<UIButton>(gameObject, "btnRegister", true);
        _btnMailFindUser = UIUtil.GetChildByName<UIButton>(gameObject, "btnMailFindUser", true);
        _btnBindMail = UIUtil.GetChildByName<UIButton>(gameObject, "btnBindMail", true);
        _txtUser = UIUtil.GetChildByName<UILabel>(gameObject, "txtUser", true);
        _txtPass = UIUtil.GetChildByName<UILabel>(gameObject, "txtPass", true);
        _btnLogin = UIUtil.GetChildByName<UIButton>(gameObject, "btnLogin", true);
        _btnBack = UIUtil.GetChildByName<UIButton>(gameObject, "btnBack", true);
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnCloseRegister).onClick += _OnClickBtnCloseRegister;
        Pool.GetComponent<UIEventListener>(_btnExistUser).onClick += _OnClickBtnExistUser;
        Pool.GetComponent<UIEventListener>(_btnRegister).onClick += _OnClickBtnRegister;
        Pool.GetComponent<UIEventListener>(_btnMailFindUser).onClick += _OnClickBtnMailFindUser;
        Pool.GetComponent<UIEventListener>(_btnBindMail).onClick += _OnClickBtnBindMail;
        Pool.GetComponent<UIEventListener>(_btnLogin).onClick += _OnClickBtnLogin;
        Pool.GetComponent<UIEventListener>(_btnBack).onClick += _OnClickBtnBack;
    }

    public void RegistOnClose(Action onClose)
    {
        // Only one callback is kept; a second registration replaces the first.
        _onClose = onClose;
    }

    private void _OnClickBtnCloseRegister(GameObject go)
    {
        // Closing through this button recycles the panel without invoking _onClose.
        Pool.Recycle(gameObject);
    }
    private void _OnClickBtnExistUser(GameObject go)
    {
        // Shows login and hides register; _OnClickBtnBack does the reverse.
        _conRegister.gameObject.SetActive(false);
        _conLogin.gameObject.SetActive(true);
    }
    private void _OnClickBtnRegister(GameObject go)
    {

    }
    private void _OnClickBtnMailFindUser(GameObject go)
    {

    }
    private void _OnClickBtnBindMail(GameObject go)
    {

    }
    private void _OnClickBtnLogin(GameObject go)
    {
        if (_onClose != null)
        {
            _onClose();
            // Cleared after it runs, so a reused pooled panel fires it again only if a new
            // callback is registered.
            _onClose = null;
        }
        Pool.Recycle(gameObject);
    }
    private void _OnClickBtnBack(GameObject go)
    {
        _conRegister.gameObject.SetActive(true);
        _conLogin.gameObject.SetActive(false);
    }

    protected override void _Dispose()
    {
        // Removes the handlers added in _InitListener from the same buttons.
        Pool.GetComponent<UIEventListener>(_btnCloseRegister).onClick -= _OnClickBtnCloseRegister;
        Pool.GetComponent<UIEventListener>(_btnExistUser).onClick -= _OnClickBtnExistUser;
        Pool.GetComponent<UIEventListener>(_btnRegister).onClick -= _OnClickBtnRegister;
        Pool.GetComponent<UIEventListener>(_btnMailFindUser).onClick -= _OnClickBtnMailFindUser;
        Pool.GetComponent<UIEventListener>(_btnBindMail).onClick -= _OnClickBtnBindMail;
        Pool.GetComponent<UIEventListener>(_btnLogin).onClick -= _OnClickBtnLogin;
        Pool.GetComponent<UIEventListener>(_btnBack).onClick -= _OnClickBtnBack;
    }
}
