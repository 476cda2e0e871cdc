/*
 * Shows one shop entrance in a shop list: it picks a prefab for the shop type and shows the shop
 * as open or closed. Setting data loads the info text, swaps the pooled prefab and finds the child
 * widgets. It then calls _UpdateShopByType, which decides between always open, open with a
 * countdown, or closed. While the countdown runs, a coroutine refreshes the time label every half
 * second, then checks the state again once the window has passed. Clicking the NPC sends a PureMVC
 * notification to open the shop.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
public class SuperShopEntryItem : MonoBehaviour, IAsynPhalanxItem<SuperShopTplItem>
{

	UISprite _imgNpc;
	Component _comDoor;
	UISprite _imgLampLight;
	UISprite _imgLampDark;

	UILabel _txtShopTime;
	UILabel _txtShopName;
	UILabel _txtNote;

	ShopCommodity.ShopType _shopType;
	GameObject _shopPrefab;
	NetProtocol.InterstellarLotteryDown _intersellarLotteryDownData;

	/// <summary>
	/// Counts running _TimeCount coroutines, so that a shop that is already counting down never
	/// starts a second one.
	/// </summary>
	int _StartTimeCountNum;
	bool _isTimeCountRun = false;

	void OnEnable ()
	{
		if(_shopType != ShopCommodity.ShopType.SHOPTYPE_NONE)
			_UpdateShopByType (_shopType);

	}

	/// <summary>
	/// Does nothing unless MysteryShopTimeManager allows the shop to open. The UFO shop opens the
	/// lottery view. The other types pass their type along with SHOW_SHOP.
	/// </summary>
	void _OnClickShop(GameObject go)
	{
		if(MysteryShopTimeManager.Instance.IsCanOpenShop(_shopType))
		{
			if (_shopType == ShopCommodity.ShopType.SHOPTYPE_UFO) {//外星人商店
				Facade.Instance.SendNotification ("SHOW_INTERSTELLAR_LOTTERY");
			}
			else
			{
              Facade.Instance.SendNotification("SHOW_SHOP", _shopType);
			}
		} 
	}

	private SuperShopTplItem _data = null;
	public SuperShopTplItem data {
		// The info text is fetched only when the item object changes. The content is refreshed on
		// every assignment that is not null, including the same item again.
		set {
			if (value != _data) {
				_data = value;
				if (_data != null)
					_data.info = OTManager.Get("cfg_supershop_" + _data.shopType + "_info");
			}

			if (_data != null) {
				_UpdateContent (_data);
			}
		}
		get {
			return _data;
		}
	}

	void _init()
	{
		if(null==_txtShopTime)
		{
			_txtShopTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtShopTime");
		}
		
		if(null==_txtShopName)
		{
			_txtShopName = UIUtil.GetChildByName<UILabel>(gameObject, "txtShopName");
		}
		
		if(null==_txtNote)
		{
			_txtNote = UIUtil.GetChildByName<UILabel>(gameObject, "txtNote");
		}
		
		if(null==_imgNpc)
		{
			_imgNpc = UIUtil.GetChildByName<UISprite>(gameObject, "imgNpc");
		}
		
		if(null == _comDoor)
		{
			_comDoor = UIUtil.GetChildByName<Component>(gameObject, "imgDoor");
		}
		
		if(null == _imgLampDark)
		{
			_imgLampDark = UIUtil.GetChildByName<UISprite>(gameObject, "imgLampDark");
		}
		
		if(null == _imgLampLight)
		{
			_imgLampLight = UIUtil.GetChildByName<UISprite>(gameObject, "imgLampLight");
		}

		// Removing the handler before adding it keeps one subscription, even though _init runs on
		// each content update.
		Pool.GetComponent<UIEventListener>(_imgNpc).onClick -= _OnClickShop;
		Pool.GetComponent<UIEventListener>(_imgNpc).onClick += _OnClickShop;
	}
	void _UpdateContent(SuperShopTplItem item)
	{ 
		// Returns the previous prefab to the pool, so that changing the item never leaves two shop
		// prefabs under this object.
		if(_shopPrefab != null)
		{
			Pool.Recycle(_shopPrefab);
			_shopPrefab = null;
		}
		_shopType = (ShopCommodity.ShopType)item.shopType;
		switch(_shopType)
		{
		    case ShopCommodity.ShopType.SHOPTYPE_HELL:
			_shopPrefab = Pool.Get("PrefabBlackShop", gameObject.transform);
			break;
		    case ShopCommodity.ShopType.SHOPTYPE_MYSTERY:
			_shopPrefab = Pool.Get("PrefabMysteryShop", gameObject.transform);
			break;
		    case ShopCommodity.ShopType.SHOPTYPE_UFO:
			_shopPrefab = Pool.Get("PrefabUFOShop", gameObject.transform);
			break; 
		    default:
			// An unknown type returns before _init, so the labels stay unset and no text or open
			// state is applied.
			return;
		}
		
		_init();
	    _txtNote.text = item.info;
        _UpdateShopByType(_shopType);
	}

	void _UpdateShopByType(ShopCommodity.ShopType shopType)
	{
		bool isCanShow = false;
		bool isAlwaysOpen = false;
		// This interval decides the display. At 3600 or less the countdown window is active.
		int remainSeconds = (int)TimeManager.instance.GetTimeInterval(MysteryShopTimeManager.Instance.GetShowTime(shopType));
		
		switch(shopType)
		{
		case ShopCommodity.ShopType.SHOPTYPE_MYSTERY:
			_txtShopName.text = OTManager.Get("shop_name_mystery");
			// Mystery and hell shops stay open for good when both the VIP and player level
			// thresholds are met. Otherwise they show only inside the time window, and still need
			// the player level.
			if(PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel 
			   && PlayerManager.me.playerLevel >=PlayerManager.instance.showShopLevel)
			{
				isAlwaysOpen = true;
			}
			else if(remainSeconds<= 3600
			         && PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
			{
				isCanShow = true;
			}
			break;
			
		case ShopCommodity.ShopType.SHOPTYPE_HELL:
			_txtShopName.text = OTManager.Get("shop_name_black");
			if(PlayerManager.me.playerVipLevel >= PlayerManager.instance.showBlackShopVipLevel
			   && PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
			{
				isAlwaysOpen = true;
			}
			else if(remainSeconds <= 3600
			         && PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
			{
				isCanShow = true;
			}
			break;
			
		case ShopCommodity.ShopType.SHOPTYPE_UFO:
			_txtShopName.text = OTManager.Get("shop_name_interstellar");
			if(remainSeconds <= 3600)
				isCanShow = true;
			isAlwaysOpen = false;
			break;
			
		default:
			_txtShopName.text = string.Empty;
			isCanShow = false;
			isAlwaysOpen = false;
			break;
		}
		
		if (isAlwaysOpen) 
		{
			_isTimeCountRun = false;
			_txtShopTime.text = OTManager.Get("shop_perpetual_open");
			_SetOpen();
		}
		else if(isCanShow)
		{
			_SetOpen();
			// Starts the countdown only if none is running, so repeated refreshes from OnEnable or
			// data changes don't stack coroutines.
			if(_StartTimeCountNum < 1)
			{
				_isTimeCountRun = true;
				StartCoroutine(_TimeCount());
			}
		}
		else 
		{
			_SetClose();
			_isTimeCountRun = false;
			_txtShopTime.text = OTManager.Get("shop_no_open");
			_imgNpc.enabled = false;
		}
	}

	void _SetOpen()
	{
		_txtShopName.gameObject.SetActive(true);
		_comDoor.gameObject.SetActive(false);
		_imgNpc.gameObject.SetActive(true);
		_imgNpc.enabled = true;
		_imgLampDark.gameObject.SetActive(false);
		_imgLampLight.gameObject.SetActive(true);
	}
	
	void _SetClose()
	{
		_txtShopName.gameObject.SetActive(false);
		_comDoor.gameObject.SetActive(true);
		_imgNpc.gameObject.SetActive(false);
		_imgLampDark.gameObject.SetActive(true);
		_imgLampLight.gameObject.SetActive(false);
	}

	IEnumerator _TimeCount()
	{
		// The loop ends once _UpdateShopTime clears the flag. The state is then checked again,
		// which will usually close the shop unless it has become always open.
		++_StartTimeCountNum;
		while(_isTimeCountRun)
		{
			_UpdateShopTime();
			yield return new WaitForSeconds(0.5f);
		}
		
		_UpdateShopByType(_shopType);
		--_StartTimeCountNum;
	}

	void _UpdateShopTime()
	{	
		var openTime = MysteryShopTimeManager.Instance.GetShowTime (_shopType);
		
		var timeInterval = (int)TimeManager.instance.GetTimeInterval(openTime);
		
		// The text shows 3600 minus the interval. For example, an interval of 1200 gives 2400
		// under key time1. An interval of 3570 is at least 3540, so it gives 30 under key time2,
		// clamped at zero.
		if(timeInterval <= 3600)
		{
			if(timeInterval < (3600-60))
			{
				_txtShopTime.text = OTManager.Get("shop_super_left_time1", 
				                                 TimeManager.instance.ChangeTimeToString(3600-timeInterval));
			}
			else {
				var showSecondRemainTime = Mathf.Max(0,(3600-timeInterval));	
				_txtShopTime.text = OTManager.Get("shop_super_left_time2", 
				                                 TimeManager.instance.ChangeTimeToString(showSecondRemainTime));
			}
		}
		else
		{
			_isTimeCountRun = false;
			_isTimeCountRun = false;
		}
	}
	
	void OnDisable()
	{
		// Coroutines stop when the object is deactivated, so the counter is reset here. Otherwise
		// OnEnable could not start a new countdown.
		_StartTimeCountNum = 0;
	}

	void OnDestroy()
	{
		if(_imgNpc != null)
		{
			Pool.GetComponent<UIEventListener>(_imgNpc).onClick -= _OnClickShop;
		}

		_data = null;
	}
}
