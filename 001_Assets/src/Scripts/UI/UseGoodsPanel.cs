/*
 * Dialog for using a chosen number of one boxed item. _Init resolves labels, icon and buttons by
 * child name before wiring listeners, so the lookups must come first; _Dispose removes the
 * listeners. Assigning BoxId fills the labels and icon and caps the count at the held quantity.
 * The add, subtract and max buttons keep the count within 1 to the held number. Confirm sends
 * use_goods and returns the panel to the pool; cancel and the mask also recycle it.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;

/// <summary>
/// 使用盲盒
/// </summary>
public class UseGoodsPanel : Panel
{

    #region fileds

    private UILabel _goodsName;
    private UILabel _goodsNum;
    private UILabel _choseNum;
    private UISprite _icon;

    private UIButton _btnConfirm;
    private UIButton _btnCancel;

    private UIButton _addNumBtn;
    private UIButton _subNumBtn;
    private UIButton _maxNumBtn;

    private int _maxNum;
    private int _sellNum;

    private ItemGoods _itemGoods;
    #endregion

    #region  abstract members

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    
    protected override void _PreStart()
    {
        // Marks the panel as masked. The Mask object's click is routed to OnClickCancel.
        hasMask = true;
    }


    private void _InitReference()
    {
        // Passing true includes inactive children, so the lookups still find parts that start
        // hidden.
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        _goodsName = UIUtil.GetComponentByName<UILabel>(labels, "Item_name");
        _goodsNum = UIUtil.GetComponentByName<UILabel>(labels, "Item_num");
        _choseNum = UIUtil.GetComponentByName<UILabel>(labels, "chosedNum");
        _icon = UIUtil.GetChildByName<UISprite>(gameObject, "Item_icon", true);

        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);

        _btnConfirm = UIUtil.GetComponentByName<UIButton>(buttons, "confirmBtn");
        _btnCancel = UIUtil.GetComponentByName<UIButton>(buttons, "closeBtn");
        _addNumBtn = UIUtil.GetComponentByName<UIButton>(buttons, "addBtn");
        _subNumBtn = UIUtil.GetComponentByName<UIButton>(buttons, "subBtn");
        _maxNumBtn = UIUtil.GetComponentByName<UIButton>(buttons, "maxBtn");

    }
        
    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnConfirm).onClick += _OnClickUse;
        Pool.GetComponent<UIEventListener>(_btnCancel).onClick += OnClickCancel;
        Pool.GetComponent<UIEventListener>(_addNumBtn).onClick += _OnClickAddBtn;
        Pool.GetComponent<UIEventListener>(_subNumBtn).onClick += _OnClickSubBtn;
        Pool.GetComponent<UIEventListener>(_maxNumBtn).onClick += _OnClickMaxBtn;
        Pool.GetComponent<UIEventListener>(Mask).onClick += OnClickCancel;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnConfirm).onClick -= _OnClickUse;
        Pool.GetComponent<UIEventListener>(_btnCancel).onClick -= OnClickCancel;
        Pool.GetComponent<UIEventListener>(_addNumBtn).onClick -= _OnClickAddBtn;
        Pool.GetComponent<UIEventListener>(_subNumBtn).onClick -= _OnClickSubBtn;
        Pool.GetComponent<UIEventListener>(_maxNumBtn).onClick -= _OnClickMaxBtn;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClickCancel;
    }

    #endregion

    public int BoxId
    {
        set
        {
          
            // The assigned value is not read. The item comes from the proxy's current box id and
            // getTime.
            _itemGoods = ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId(),_proxy.getTime);
            _maxNum = _itemGoods == null ? 0 : _itemGoods.num;      //记录最大的出售数量
            _sellNum = Math.Min(1, _maxNum);            //记录现在的出售数量，如果没有，则是0
            _goodsName.text = _itemGoods.goodsEntity.goods_name;
            _goodsNum.text = OTManager.Get("have_item_count", new string[] { _maxNum.ToString() });
            _UpdateChoseNumLabel();
            _icon.spriteName = _itemGoods.goodsEntity.icon;
        }
    }

    private void _UpdateChoseNumLabel()
    {
        _choseNum.text = _sellNum.ToString()+"/"+ _maxNum.ToString();
    }

    private void _OnClickAddBtn(GameObject go)
    {
        // Add only raises the count up to _maxNum, e.g. 4 of 4 stays 4.
        if (_sellNum < _maxNum)
        {
            _sellNum++;
            _UpdateChoseNumLabel();
        }
    }

    /// <summary>
    /// 减
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickSubBtn(GameObject go)
    {
        // Subtract stops at 1. When nothing is held the count starts at 0, and add and max leave
        // it at 0 too, because both are bounded by _maxNum.
        if (_sellNum>1)
        {
            _sellNum--;
            _UpdateChoseNumLabel();
        }
    }

    /// <summary>
    /// 最大
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickMaxBtn(GameObject go)
    {
        Audio.PlayClickOk();
        if (_sellNum != _maxNum)
        {
            _sellNum = _maxNum;
            _UpdateChoseNumLabel();
        }
    }
       

    /// <summary>
    /// Retrieved from the facade on every access rather than cached.
    /// </summary>
    private BackPackProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy; }
    }

    

    /// <summary>
    /// 点击使用按钮
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickUse(GameObject go)
    {

        // Payload is 0, goods id, count, getTime. HeroChosePanel puts a hero id in the first slot
        // of its own use_goods sends.
        Facade.Instance.SendNotification("use_goods", new int[4] { 0, _itemGoods.goodsId, _sellNum,_itemGoods.getTime });
        // The panel recycles itself right after sending rather than waiting for a close
        // notification.
        Pool.Recycle(this.gameObject);
    }


    private void OnClickCancel(GameObject go)
    {
        Audio.PlayClickClose();
        Pool.Recycle(base.gameObject);
    }
}
