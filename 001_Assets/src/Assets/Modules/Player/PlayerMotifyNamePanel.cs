/*
 * Lets the player type or roll a name. _Init hooks the cancel, OK and random buttons and loads
 * name-part lists from the PlayerNameTpl resource, choosing the entry for GameConfig.LANGUAGE with
 * a Chinese entry as fallback. The random button joins one random part from each of three lists
 * and cuts the result to 11 characters. OK and cancel only play a sound and call the handlers
 * given by the latest UpdateContent call, so until a caller supplies handlers these buttons do
 * nothing else.
 */
using Basic;
using UnityEngine;
using System;
using Basic.Managers;
using NetProtocol;

public class PlayerMotifyNamePanel : Panel
{
    Layout_PlayerMotifyNamePanel _mLayout;
    private Layout_PlayerMotifyNamePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PlayerMotifyNamePanel>();
            }
            return _mLayout;
        }
    }

    public PlayerProxy proxy
    {
        get
        {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
        }
    }
    public UIButton btnCancle
    {
        get { return _layout.btnCancle; }
    }
    public UIButton btnOk
    {
        get { return _layout.btnOk; }
    }
    public UIButton btnRand
    {
        get { return _layout.btnRand; }
    }
    public UIInput inputName
    {
        get { return _layout.inputName; }
    }
    PlayerNameTpl nameTpl;
    private UILabel _titleLabel;
    public UILabel titleLabel
    {
        get
        {
            if (null == _titleLabel)
            {
                // The title label is found lazily by the child name "Name".
                _titleLabel = UIUtil.GetChildByName<UILabel>(gameObject,"Name");
            }
            return _titleLabel;
        }

        private set
        {
            _titleLabel = value;
        }
    }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnCancle).onClick += _OnCancleBtnClick;
        Pool.GetComponent<UIEventListener>(btnOk).onClick += _OnOKBtnClick;
        Pool.GetComponent<UIEventListener>(btnRand).onClick += _OnRandBtnClick;
        nameTpl = Resourcer.Get<PlayerNameTpl>("TPL", "PlayerNameTpl");
        NameElement target = null;
        NameElement defaultElem = null;
        // On a language match the loop breaks with target set to that element. A Chinese element
        // that does not match is saved as defaultElem and target is cleared. With no match, target
        // ends as the last element examined, or null if that last one was Chinese.
        for (int i = 0; i < nameTpl.tpls.Length; i++)
        {
            target = nameTpl.tpls[i];
            if (target.language == GameConfig.LANGUAGE)
            {
                break;
            }
            else if (target.language == Language.Chinese)
            {
                defaultElem = target;
                target = null;
            }
        }
        // The fallback applies only when target was cleared by the loop; defaultElem is null if no
        // Chinese entry exists.
        if (target == null)
        {
            target = defaultElem;
        }
        nameA = target.nameA;
        nameB = target.nameB;
        nameC = target.nameC;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnCancle).onClick -= _OnCancleBtnClick;
        Pool.GetComponent<UIEventListener>(btnOk).onClick -= _OnOKBtnClick;
        Pool.GetComponent<UIEventListener>(btnRand).onClick -= _OnRandBtnClick;
    }

    System.Collections.Generic.List<string> nameA;
    System.Collections.Generic.List<string> nameB;
    System.Collections.Generic.List<string> nameC;

    UIEventListener.VoidDelegate _onClickOkHandler;
    UIEventListener.VoidDelegate _onClickCancelHandler;
    /// <summary>
    /// Each call replaces both handlers; passing null leaves that button with only its click sound.
    /// </summary>
    public void UpdateContent(string title, UIEventListener.VoidDelegate okHandler = null,
         UIEventListener.VoidDelegate cancelHandler = null, bool isCancelAvailable = true)
    {
        titleLabel.text = title;
        _onClickOkHandler = okHandler;
        _onClickCancelHandler = cancelHandler;
        btnCancle.enabled = isCancelAvailable;
    }

    void _OnSelect(GameObject go)
    {
    }

    void _OnRandBtnClick(GameObject go)
    {
        Audio.PlayClickOk();
        // The integer Random.Range excludes its upper bound, so each index lies in 0..Count-1; an
        // empty list makes the indexing throw.
        inputName.value = nameA[UnityEngine.Random.Range(0, nameA.Count)]
            + nameB[UnityEngine.Random.Range(0, nameB.Count)]
            + nameC[UnityEngine.Random.Range(0, nameC.Count)];
        // Keeps at most 11 characters, so a 14-character combination keeps its first 11 and a
        // shorter one is left as is.
        inputName.value = inputName.value.Substring(0, Math.Min(inputName.value.Length, 11));
    }

    void _OnOKBtnClick(GameObject go)
    {
        Audio.PlayClickOk();
        if (_onClickOkHandler != null)
            _onClickOkHandler(go);
    }

    void _OnCancleBtnClick(GameObject go)
    {
        Audio.PlayClickCancle();
        if (_onClickCancelHandler != null)
            _onClickCancelHandler(go);
    }
}
