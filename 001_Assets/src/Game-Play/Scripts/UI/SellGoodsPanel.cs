/*
 * Dialog for selling a chosen quantity of one goods item. Set getTime first, because setting
 * GoodsId uses it with the id to look up the held stack. GoodsId then fills the name, held count,
 * unit price, total, quantity and icon, with the quantity capped at the held count. The add and
 * subtract buttons step the quantity by unit on a tap, or repeatedly while held; max jumps to the
 * cap. Confirm sends one sell_goods notification, and cancel or the mask sends a close
 * notification. _Init adds the listeners and _Dispose removes them.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections;
using UnityEngine;

public class SellGoodsPanel : Panel {

    private Layout_SellGoodsPanel _mLayout;

    private bool _isRuning;
    private int _maxNum;                //当前信息下的最大数量
    private int _goodsId;
    private int _price;
    private int _sellNum;
    /// <summary>
    /// Step per press. The subtract button negates it into _realUnit.
    /// </summary>
    public ushort unit = 1;

    /// <summary>
    /// Blocks repeated sell notifications until _Dispose resets it.
    /// </summary>
    private bool _isClicked;
    private bool _isPressed;
    /// <summary>
    /// Signed step set by whichever button was last pressed and read by _DoChangeSellNum.
    /// </summary>
    private int _realUnit;


    private GoodsEntity _goodsEntity;
    private ItemGoods _itemGoods;

    /// <summary>
    /// Real-time stamp of the last press or release, used to tell a tap from a long press.
    /// </summary>
    private float _time;
    /// <summary>
    /// Passed with the goods id to ItemManager.GetGoods and included in the sell payload.
    /// </summary>
    public int getTime;

    private Layout_SellGoodsPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SellGoodsPanel>();
            }

            return _mLayout;
        }
    }

    public UILabel goodsName
    {
        get { return _layout.goodsName; }
    }

    public UILabel goodsNum
    {
        get { return _layout.goodsNum; }
    }

    public UILabel sellPrice
    {
        get { return _layout.sellPrice; }
    }

    public UILabel totalPrice
    {
        get { return _layout.totalPrice; }
    }

    public UIButton btnConfirm
    {
        get { return _layout.btnConfirm; }
    }


    public UIButton btnCancel
    {
        get { return _layout.btnCancel; }
    }

    public UISprite icon
    {
        get { return _layout.icon; }
    }

    public UISprite border
    {
        get { return _layout.border; }
    }

    public UISprite partSprite
    {
        get { return _layout.partSprite; }
    }

    public UILabel sellNumLabel {
        get { return _layout.sellNumLabel; }
    }

     public UIButton addNumBtn {
        get { return _layout.addNumBtn; }
    }

     public UIButton subNumBtn {
        get { return _layout.subNumBtn; }
    }

     public UIButton maxNumBtn
     {
         get { return _layout.maxNumBtn; }
     }

     public float longPressDelay
     {
         get { return _layout.longPressDelay; }
     }

     public float frequency { get { return _layout.frequency; } }

     protected override void _Init()
     {
         Pool.GetComponent<UIEventListener>(btnConfirm).onClick += OnSell;
         Pool.GetComponent<UIEventListener>(btnCancel).onClick += OnClose;
         Pool.GetComponent<UIEventListener>(Mask).onClick += OnClose;
         Pool.GetComponent<UIEventListener>(addNumBtn).onPress += _OnPressAddBtn;
         Pool.GetComponent<UIEventListener>(subNumBtn).onPress += _OnPressSubBtn;
         Pool.GetComponent<UIEventListener>(maxNumBtn).onClick += _OnClickMaxBtn;
     }

     protected override void _Dispose()
     {
         base._Dispose();

         _isClicked = false;
         Pool.GetComponent<UIEventListener>(btnConfirm).onClick -= OnSell;
         Pool.GetComponent<UIEventListener>(btnCancel).onClick -= OnClose;
         Pool.GetComponent<UIEventListener>(Mask).onClick -= OnClose;
         Pool.GetComponent<UIEventListener>(addNumBtn).onPress -= _OnPressAddBtn;
         Pool.GetComponent<UIEventListener>(subNumBtn).onPress -= _OnPressSubBtn;
         Pool.GetComponent<UIEventListener>(maxNumBtn).onClick -= _OnClickMaxBtn;
     }

    /// <summary>
    /// 设置一次购买物品的id
    /// </summary>
    public int GoodsId
    {
        set
        {
            _goodsId = value;

            _goodsEntity = ItemManager.instance.GetGoodsEntity(_goodsId);
            _itemGoods = ItemManager.instance.GetGoods(_goodsId,getTime);

            _maxNum = _itemGoods == null ? 0 : _itemGoods.num;      //记录最大的出售数量

            _sellNum = Math.Min(1, _maxNum);            //记录现在的出售数量，如果没有，则是0
            _price = _goodsEntity.sell_price;           //记录价格. 出售价格

            goodsName.text = _goodsEntity.goods_name;
            goodsNum.text = OTManager.Get("have_item_count", new string[] { _maxNum.ToString() });
            sellPrice.text = _price.ToString();
            _UpdateTotalPrice();
            _UpdateSellNumLabel();
            _UpdateItemIcon();
        }
    }

    private void _UpdateItemIcon()
    {
        UIUtil.SetItemSprite(icon, border, partSprite, _goodsEntity);
    }

    private void  _UpdateSellNumLabel()
    {
        sellNumLabel.text = _sellNum.ToString() + "/" + _maxNum.ToString();
    }

    /*方法组:改变物品数量*/
    /******************************************/
    private void _OnPressAddBtn(GameObject go, bool state)
    {
        _realUnit = unit;
        _OnPressBtn(go, state);
    }

    private void _OnPressSubBtn(GameObject go, bool state)
    {
        _realUnit = -unit;
        _OnPressBtn(go, state);
    }

    private void _OnPressBtn(GameObject go, bool state)
    {
        // _isPressed keeps the coroutine loop running. Releasing sets it false, which ends the
        // repeat.
        _isPressed = state;
        if (state)
        {
            _time = Time.realtimeSinceStartup;
            // Every press starts the coroutine, but _isRuning makes an overlapping second run exit
            // at once.
            StartCoroutine(_ChangeSellNum());
        }
        else
        {
            // A release within longPressDelay counts as a tap and applies one step. For example,
            // with a delay of 0.5s and release at 0.2s, one step is applied; the coroutine finds
            // _isPressed false after its wait and adds none.
            if (Time.realtimeSinceStartup - _time < longPressDelay)
            {
                _DoChangeSellNum();
                _time = 0;
            }
            else
            {
                // After a long press the repeating coroutine does the stepping, so the release
                // adds no step.
                _time = Time.realtimeSinceStartup;
            }
            
        }
    }

    private IEnumerator _ChangeSellNum()
    {
        if (!_isRuning)
        {
            _isRuning = true;
            // WaitForSeconds counts scaled game time, while the tap check uses real time.
            yield return new WaitForSeconds(longPressDelay);
            while (_isPressed)
            {
                _DoChangeSellNum();
                yield return new WaitForSeconds(frequency);
            }
           
            _isRuning = false;
        }
      
    }


    private void _DoChangeSellNum()
    {
        // Keeps the quantity within 1 to _maxNum. For example, with _maxNum 5 and _sellNum 5, a +1
        // step gives 6 and is rejected. When _maxNum is 0 every step is rejected and the quantity
        // stays 0.
        if ((_sellNum + _realUnit >= 1) && (_sellNum + _realUnit <= _maxNum))
        {
            _sellNum += _realUnit;
            _UpdateSellNumLabel();
            _UpdateTotalPrice();
        }
    }


    private void _UpdateTotalPrice()
    {
        // Total is quantity times unit price, e.g. 3 × 20 shows 60.
        totalPrice.text = (_sellNum * _price) + string.Empty;
    }

    private void _OnClickMaxBtn(GameObject go)
    {
        Audio.PlayClickOk();
        if (_sellNum != _maxNum)
        {
            _sellNum = _maxNum;
            _UpdateSellNumLabel();
            //更新总价
            totalPrice.text = (_sellNum * _price) + string.Empty;
        }
    }

    /// <summary>
    /// 点击出售
    /// </summary>
    public void OnSell(GameObject go)
    {
        // Once a sell has been sent, further confirms are ignored until the panel is disposed.
        if (_isClicked)
        {
            return;
        }

        // A zero quantity, which happens when nothing is held, shows a notice instead of selling.
        if (_sellNum > 0)
        {
            // Payload order is goods id, quantity, getTime.
            Facade.Instance.SendNotification("sell_goods", new int[3] { _goodsId, _sellNum, getTime });
            _isClicked = true;
        }
        else
        {
            Pool.GetUI<Notify>("GUI_Notify", true).SetNotify(OTManager.Get("goods_sale_num_must_more_than", new string[0]), null);
        }
        
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void OnClose(GameObject go)
    {
        Audio.PlayClickClose();
        // Only sends the notification; whatever handles it does the actual closing.
        Facade.Instance.SendNotification("CLOSE_SELL_GOODS_PANEL");
    }

}
