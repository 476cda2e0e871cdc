/*
 * Shows a tooltip for one backpack stack: name, owned count, icon, sell price, description,
 * equipment stat bonuses, and a countdown for expiring goods. It offers buttons to sell, use or
 * view details. Setting goodsId loads the entity and calls UpdateContent, which picks the stack by
 * id and getTime, and closes the panel through a notification if that stack is missing or empty.
 * Awake records the initial heights and description position that later layout math measures
 * against. _Init wires the buttons, plays the slide-in tween and starts a once-per-second
 * countdown coroutine that reads _timeCount as set by UpdateContent. _Dispose unwires the buttons.
 */
using System.Collections;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class GoodsTipsPanel : Panel
{
	private Layout_GoodsTipsPanel _mLayout;

	private Layout_GoodsTipsPanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_GoodsTipsPanel> ();
			}
			return _mLayout;
		}
	}

	public UILabel nameLabel { get { return _layout.nameLabel; } }

	public UILabel numLabel { get { return _layout.numLabel; } }

	public UISprite itemBgSprite { get { return _layout.itemBgSprite; } }

	public UISprite iconSprite { get { return _layout.iconSprite; } }

	public UISprite partSprite { get { return _layout.partSprite; } }

	public UILabel propertiesLabel { get { return _layout.propertiesLabel; } }

	public UISprite propertiesSprite { get { return _layout.propertiesSprite; } }

	public UILabel labelDescription { get { return _layout.labelDescription; } }

	public UILabel priceLabel { get { return _layout.priceLabel; } }

	public UIScrollView scrollView { get { return _layout.scrollView; } }

	public int offset { get { return _layout.offset; } }

	public GameObject goTweenPosition { get { return _layout.goTweenPosition; } }

	private TweenPosition _tweenPosition;
	
	public UIButton btnClose { get { return _layout.btnClose; } }

	public UIButton btnSell { get { return _layout.btnSell; } }

	public UIButton useOrDetailsBtn { get { return _layout.useOrDetailsBtn; } }

	public UILabel useOrDetailsBtnLabel { get { return _layout.useOrDetailsBtnLabel; } }

	public UISprite bgSprite { get { return _layout.bgSprite; } }

	private UILabel txtTimeCount { get { return _layout.txtTimeCount; } }

	/// <summary>
	/// Seconds left on an expiring stack. UpdateContent sets it, the coroutine lowers it by one
	/// each second, and any value at or below zero renders as empty text.
	/// </summary>
	private int _timeCount;
	
	private ItemGoods _item;

	public ItemGoods item {
		get { return _item; }
		private set { _item = value; }
	}

	private GoodsEntity _goodsEntity;

	public GoodsEntity goodsEntity {
		get { return _goodsEntity; }
		private set { _goodsEntity = value; }
	}

	private int _goodsId;

	/// <summary>
	/// Setting this refreshes immediately, so getTime must already be set, because UpdateContent
	/// uses it to pick the stack.
	/// </summary>
	public int goodsId {
		get { return _goodsId; }
		set {
			_goodsId = value;
			goodsEntity = ItemManager.instance.GetGoodsEntity (_goodsId);
			scrollView.ResetPosition ();
			UpdateContent ();
		}
	}

	public float width {
		get { return bgSprite.width; }
	}

	public string propertiesText {
		get { 
			return propertiesLabel.text; 
		}
		// The background sprite grows by exactly as much as the label grew. With initial heights
		// of 100 for the sprite and 40 for the label, a label that wraps to 100 makes the sprite
		// 160.
		set {
			propertiesLabel.text = value;
			propertiesSprite.height = _propertiesSpriteInitHeight + propertiesLabel.height - _propertiesLabelInitHeight;
		}
	} 
	
	private int _propertiesSpriteInitHeight;
	private int _propertiesLabelInitHeight;
	private Vector3 _descriptionInitPosition;

	private string _useStr;
	private string _detailsStr;

	/// <summary>
	/// Together with the goods id, this selects which stack is shown. It is also passed in the sell
	/// and use notifications so they act on the same stack.
	/// </summary>
	public int getTime;
	
	protected void Awake()
	{
		base.Awake ();
		_useStr = OTManager.Get("goods_use");
		_detailsStr = OTManager.Get("goods_detail");
		// These baselines must be captured before any text is assigned, because propertiesText and
		// _UpdateGoodsDescription measure growth against them.
		_propertiesLabelInitHeight = propertiesLabel.height;
		_propertiesSpriteInitHeight = propertiesSprite.height;
		_descriptionInitPosition = labelDescription.transform.localPosition;
		_tweenPosition = goTweenPosition.GetComponent<TweenPosition> ();
	}

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener> (btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener> (useOrDetailsBtn).onClick += _OnClickUseOrDetails;
		Pool.GetComponent<UIEventListener> (btnSell).onClick += _OnClickBtnSell;
		// Rewound before playing, so each opening starts the slide from its first position.
		_tweenPosition.ResetToBeginning ();
		_tweenPosition.PlayForward ();
		// 新方案我们屏蔽掉原来的关闭界面
		btnClose.gameObject.SetActive (false);

        // Loops for as long as Unity keeps the coroutine running, redrawing the countdown label
        // once per second from _timeCount.
        StartCoroutine(ShowTimeCount());
	}

	public void UpdateContent ()
	{
		item = ItemManager.instance.GetGoods (_goodsId, getTime);
		// A missing or used-up stack closes the tooltip instead of drawing it, so the rest of the
		// method can rely on item being non-null.
		if (item == null || item.num <= 0) {
			Facade.Instance.SendNotification ("BACKPACK_HIDE_GOODS_TIPS_PANEL");
			return;
		}
		nameLabel.text = goodsEntity.goods_name;
		ushort num = item == null ? (ushort)0 : item.num;

		numLabel.text = OTManager.Get ("have_item_count",  num.ToString ());
		UIUtil.SetItemSprite (iconSprite, itemBgSprite, partSprite, goodsEntity, false);
		_UpdateGoodsDescription (goodsEntity);
		priceLabel.text = goodsEntity.sell_price.ToString ();
		// A nonzero event id marks the goods as usable. _OnClickUseOrDetails applies the same test
		// to decide which handler the shared button runs.
		if (goodsEntity.event_id != 0) {
			useOrDetailsBtnLabel.text = _useStr;
		} else {
			useOrDetailsBtnLabel.text = _detailsStr;
		}

		if (item.IsExpireTypeGoods () ) {
			_timeCount = item.LastTime ();
			if (_timeCount > 0) {
				// Drawn once here so the label is correct before the coroutine's next tick.
				txtTimeCount.text = OTManager.Get ("gui_remaintime",  TimeManager.instance.ChangeTimeToString (_timeCount));
				txtTimeCount.gameObject.SetActive (true);
			}
			else
				txtTimeCount.gameObject.SetActive (false);
		}
		else
		{
			// Goods without an expiry reset the counter, so the coroutine keeps the label empty.
			_timeCount = 0;
			txtTimeCount.gameObject.SetActive (false);
		}
	}

    private IEnumerator ShowTimeCount()
    {
        while (true)
        {  
            if (_timeCount > 0)
            {
                txtTimeCount.text = OTManager.Get("gui_remaintime", TimeManager.instance.ChangeTimeToString(_timeCount));
            }
            else
            {
                txtTimeCount.text = string.Empty;
            }

            yield return new WaitForSeconds(1.0f);
            // Decremented after the wait, so the first tick shows the value UpdateContent set. The
            // counter keeps falling below zero, which the check above renders as empty.
            _timeCount--;
        }
    }

	/// <summary>
	/// Does nothing for a null entity and leaves the previous description in place.
	/// </summary>
	private void _UpdateGoodsDescription (GoodsEntity entity)
	{
		if (entity == null) {
			return;
		}
		// 如果是装备，则显示装备增加的属性
		if (entity.type == 7) {
			_ShowPropertiesSection ();
			propertiesText = ParsePropertiesString (entity.id);
			labelDescription.text = entity.desc1;
			// The description is pushed down by as much as the stat sprite grew. In the
			// propertiesText example it moves down 60 units.
			labelDescription.transform.localPosition = new Vector3 () { x = _descriptionInitPosition.x, y = _descriptionInitPosition.y - (propertiesSprite.height - _propertiesSpriteInitHeight), z = _descriptionInitPosition.z };
		} else {// 如果是其他道具，屏蔽掉属性加成的那块
			_HidePropertiesSection ();
			labelDescription.text = entity.desc1;
			// Without a stat block, the description takes that block's place.
			labelDescription.transform.localPosition = propertiesSprite.transform.localPosition;
		}
	}

	private string ParsePropertiesString (int goodsId)
	{
		// Stats come from the hero equipment template for _goodsId. Without a template the stat
		// block is empty.
		EquipTplItem equip = HeroManager.instance.GetEquipTpl (_goodsId);
		if (equip == null) {
			return string.Empty;
		}
		string str = string.Empty;
		if (equip.strength != 0) {
			// Each nonzero stat adds a "name+value" line, with a newline only between entries. A
			// template with strength 5 and attack 20 gives two lines and no trailing newline. Only
			// cure and energy cost reduction get a percent sign.
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_strength") + "+" + equip.strength;
		}
		if (equip.intelligence != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_intelligence") + "+" + equip.intelligence;
		}
		if (equip.agility != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_agility") + "+" + equip.agility;
		}
		if (equip.maxhealth != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_maxhealth") + "+" + equip.maxhealth;
		}
		if (equip.maxenergy != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("maxengenergy") + "+" + equip.maxenergy;
		}
		if (equip.attack != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_attack") + "+" + equip.attack;
		}
		if (equip.magic != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_magic") + "+" + equip.magic;
		}
		if (equip.defense != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_defense") + "+" + equip.defense;
		}
		if (equip.antimagic != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_anti_magic") + "+" + equip.antimagic;
		}
		if (equip.phycrit != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_phy_crit") + "+" + equip.phycrit;
		}
		if (equip.magiccrit != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_magic_crit") + "+" + equip.magiccrit;
		}
		if (equip.hpspeed != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_hpspeed") + "+" + equip.hpspeed;
		}
		if (equip.mpspeed != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_mpspeed") + "+" + equip.mpspeed;
		}
		if (equip.phypen != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_phy_pen") + "+" + equip.phypen;
		}
		if (equip.magicpen != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_magic_pen") + "+" + equip.magicpen;
		}
		if (equip.vampire != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_vampire") + "+" + equip.vampire;
		}
		if (equip.cure != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_cure") + "+" + equip.cure + "%";
		}
		if (equip.dodge != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_dodge") + "+" + equip.dodge;
		}
		if (equip.energycostdec != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_energy_cost_dec") + "+" + equip.energycostdec + "%";
		}
		if (equip.attackdistance != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("attack_distance") + "+" + equip.attackdistance;
		}
		if (equip.attackspeed != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("attack_speed") + "+" + equip.attackspeed;
		}
		if (equip.movespeed != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("move_speed") + "+" + equip.movespeed;
		}
		if (equip.equipHitrate != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_hit_rate") + "+" + equip.equipHitrate;
		}
		if (equip.silenceDefend != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_silence_defence") + "+" + equip.silenceDefend;
		}
		if (equip.addSkillLevel != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_skill_level") + "+" + equip.addSkillLevel;
		}
		if (equip.desTimer != 0) {
			str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get ("Hero_stun_time") + "+" + equip.desTimer;
		}
		return str;
	}
	
	private void _HidePropertiesSection ()
	{
		propertiesLabel.gameObject.SetActive (false);
		propertiesSprite.gameObject.SetActive (false);
	}
	
	private void _ShowPropertiesSection ()
	{
		propertiesSprite.gameObject.SetActive (true);
		propertiesLabel.gameObject.SetActive (true);
	}

	private void _OnClickBtnClose (GameObject go)
	{
		Audio.PlayClickClose ();
		Facade.Instance.SendNotification ("BACKPACK_HIDE_GOODS_TIPS_PANEL");
	}

	private void _OnClickBtnSell (GameObject go)
	{
		Audio.PlayClickOk ();
		// The request carries the goods id and getTime so that the matching stack is sold.
		Facade.Instance.SendNotification ("pre_sell_goods", new int[]{ _goodsId, getTime });
	}

	private void _OnClickDetailsBtn (GameObject go)
	{
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("BACKPACK_SHOW_GOODS_DETAILS_PANEL", _goodsId);
	}

	private void _OnClickUseBtn (GameObject go)
	{
		Audio.PlayClickOk ();
		// Event id 2 opens hero selection instead of using the goods directly.
		if (goodsEntity.event_id == 2) {
			Facade.Instance.SendNotification ("BACKPACK_SHOW_CHOSE_HERO_PANEL", _goodsId);
		} else {
			BackPackProxy bp = Facade.Instance.RetrieveProxy (BackPackProxy.NAME) as BackPackProxy;
			// Records which stack is being opened before sending the notifications that act on it.
			bp.SetCurrentBoxId(_goodsId, _item.getTime);
			// 如果当前道具是抽奖盒子，则特殊处理
			if (goodsEntity.type == 10) {
				Facade.Instance.SendNotification ("SHOW_BOX_LOTTERY_PANEL", _goodsId);
			} else {
				// The request holds 0, the goods id, a quantity of 1 and getTime, so exactly one
				// unit of this stack is used.
				Facade.Instance.SendNotification ("use_goods", new int[]{ 0, _goodsId, 1, getTime });
			}
		}
	}
	
	private void _OnClickUseOrDetails (GameObject go)
	{
		if(_goodsEntity.event_id!=0)
		{
			_OnClickUseBtn(go);
		}
		else
		{
			_OnClickDetailsBtn(go);
		}

	}

	/// <summary>
	/// Undoes the three button subscriptions made in _Init.
	/// </summary>
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener> (btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener> (useOrDetailsBtn).onClick -= _OnClickUseOrDetails;
		Pool.GetComponent<UIEventListener> (btnSell).onClick -= _OnClickBtnSell;
	}
}
