/*
 * A single cell in the interstellar lottery shop list. Awake looks up its child widgets by name.
 * Assigning `data` fills the labels and icons and fetches the server-side record for that item. A
 * click on the background then acts on that record: it only logs if the item is already bought,
 * shows a shortage hint if the player holds too few goods, and otherwise sends BUY_LOTTERY_GOODS.
 * The click path reads `_intersellarLotteryDownData`, so `data` must be assigned before the cell
 * can be clicked.
 */
using PureMVC.Patterns;
using UnityEngine;
using Basic.Utils;
using Basic.Managers;

public class InterstellarLotteryItem : MonoBehaviour, IAsynPhalanxItem<LotteryGoodsTplItem>
{
    /// <summary>
    /// Each widget field is looked up in Awake only while it is still null.
    /// </summary>
    private UISprite _imgHeroIcon;
    private UISprite _imgBoxIcon;
    private UISprite _imgBg;
    private UISprite _imgSoldout;     //售尽的列表图片
    private UILabel _txtCostNum;
    private UILabel _txtItemName;
    private UILabel _txtSoldOut;      //售尽的文字
    /// <summary>
    /// Set by _UpdateContent from LotteryGoodsManager using the template id. Both the sold-out
    /// display and the click handler read its ifBought and goodsId.
    /// </summary>
    private NetProtocol.InterstellarLotteryDown _intersellarLotteryDownData;

    private LotteryGoodsTplItem _data;
    
    private void Awake()
    {
        if (null == _imgHeroIcon)
        {
            _imgHeroIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgHeroIcon", true);
        }

        if (null == _imgBoxIcon)
        {
            _imgBoxIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgBoxIcon", true);
        }

        if (null == _txtCostNum)
        {
            _txtCostNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtCostNum", true);
        }

        if (null == _txtItemName)
        {
            _txtItemName = UIUtil.GetChildByName<UILabel>(gameObject, "txtItemName", true);
        }

        if (null == _imgBg)
        {
            _imgBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgItemBg01", true);
        }

        if(null == _imgSoldout)
        {
            _imgSoldout = UIUtil.GetChildByName<UISprite>(gameObject, "imgSoldout", true);
        }

        if(null == _txtSoldOut)
        {
            _txtSoldOut = UIUtil.GetChildByName<UILabel>(gameObject, "txtSoldOut", true);
        }
        // Only the sold-out image is hidden here; _UpdateContent sets both sold-out widgets to
        // match the record.
        _imgSoldout.gameObject.SetActive(false);
        
    }

	void Start()
	{
        // The same handler is detached in OnDestroy, so the listener on the pooled background does
        // not pile up.
        Pool.GetComponent<UIEventListener>(_imgBg).onClick += this._OnClickLottery;
	}

    
	void _OnClickLottery(GameObject go)
	{
        if (_intersellarLotteryDownData.ifBought != 0)
        {
            Log.Debug(" ------------- sold out");
        }
        else
        {
            // The count of the record's goodsId is compared with the template cost. For example,
            // holding 30 against a costNum of 50 shows the hint, while holding 50 sends the
            // purchase.
            int _goodsCount = ItemManager.instance.GetGoodsNum(_intersellarLotteryDownData.goodsId);
            if (_goodsCount < _data.costNum)
            {
                Hint.Show(OTManager.Get("lottery_not_enough_soulstone"));
            }
            else
            {
                // The body is the template id, boxed as an int. LotteryCmd unboxes it and passes
                // it to LotteryProxy.BuyLotteryGoods.
                Facade.Instance.SendNotification(LotteryNotes.BUY_LOTTERY_GOODS, _data.id); //---点击抽奖
            }
        }
	}

    public LotteryGoodsTplItem data
    {
        get { return _data; }
        // Assigning the same item again still refreshes the content. Assigning null leaves the old
        // content on screen.
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                _UpdateContent(_data);
            }
        }
    }

	void _UpdateContent(LotteryGoodsTplItem item)
	{
	    Log.Debug("xxxxxxxxxxxxxxxxxxxxxxxxxxxx : item.name " + item.name);
        _txtItemName.text = item.name;
        _imgBoxIcon.spriteName = item.icon;
        _txtCostNum.text = item.costNum.ToString();

        _intersellarLotteryDownData = LotteryGoodsManager.Instance.GetInterstellarDataByID(item.id);
        // The hero icon comes from the goods entity for the record's goodsId, not from the
        // template's own icon.
        _imgHeroIcon.spriteName = ItemManager.instance.GetGoodsEntity(_intersellarLotteryDownData.goodsId).icon;

        if(_intersellarLotteryDownData.ifBought != 0)
        {
            _imgSoldout.gameObject.SetActive(true);
            _txtSoldOut.gameObject.SetActive(true);
            _txtSoldOut.text = OTManager.Get("shop_sold_out");
        }
        else
        {
            _imgSoldout.gameObject.SetActive(false);
            _txtSoldOut.gameObject.SetActive(false);
        }
	}

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(_imgBg).onClick -= this._OnClickLottery;
    }
}
