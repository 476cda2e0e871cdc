/*
 * Holds backpack state for the box being opened and links game code to the server. SellGoods and
 * UseGoods send requests, and the listeners added in OnRegister turn the replies into PureMVC
 * notifications. Box opening relies on SetCurrentBoxId being called first, because
 * _OnOpenBoxResult reads the lottery pool of _currentBoxId. Matched entries are appended to
 * _awards, which keeps growing across results until ClearAwards replaces the list. OnRemove
 * detaches the same four listeners that OnRegister adds.
 */
using System;
using System.Collections.Generic;
using Basic.Net.Protocol;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
public class BackPackProxy:Proxy
{
	//管理背包
	public static string NAME = "BackPackProxy";
	//当前宝箱id
	private int _currentBoxId;
	public int getTime;
	//记录选中物品的下标
	private int _lotteryBoxIndex;
	//记录抽中的物品
	private List<ItemGoods> _awards;
	public int lotteryBoxIndex
	{
		get
		{
			return _lotteryBoxIndex;
		}
	}
	
	public List<ItemGoods> awards
	{
		get
		{
			return _awards;
		}
	}

	public BackPackProxy():base(NAME)
	{
		
	}
	
	public override void OnRegister()
	{
		_currentBoxId = 0;
		getTime = 0;
		// Starting with a new empty list means the awards property is not null once the proxy is
		// registered.
		_awards = new List<ItemGoods>();
		base.OnRegister();
		ProtocolManager.AddListener<PtAction<SellResult>>(15522, _OnSellGoods);
		ProtocolManager.AddListener<PtAction<UseGoods>>(15550, _OnUseGoods);
		ProtocolManager.AddListener<PtAction<OpenBoxResultDown>>(15538, _OnOpenBoxResult);
		EventManager.AddListener<Action>(ItemManager.instance,"UPDATE_BACKPACK",_OnUpdateBackpack,false,false);
	}

	/// <summary>
	/// On success, each server result is matched against the box's lottery items by goods id and
	/// count. Each match is appended to _awards, and _lotteryBoxIndex keeps the last index found,
	/// or -1 if nothing matched. SHOW_BOX_LOTTERY_STATE is sent even when the pool lookup returns
	/// null.
	/// </summary>
	private void _OnOpenBoxResult(int errCode, OpenBoxResultDown down){
		if(errCode == 0){
			_lotteryBoxIndex = 0;
			List<ItemGoods> boxAwards = TPLManager.instance.GetBoxLotteryItems(_currentBoxId);
			if(boxAwards != null){
				for (int i = 0; i < down.results.Length; i++) {
					_lotteryBoxIndex = boxAwards.FindIndex(delegate(ItemGoods item) {
						return item.goodsId == down.results[i].goodsId && item.num == down.results[i].num;
					});
					// A result with no matching pool entry shows a hint and adds nothing to
					// _awards.
					if(_lotteryBoxIndex == -1){
						Hint.Show(OTManager.Get("box_lottery_not_enough"));
					}
					else{
						_awards.Add(boxAwards[_lotteryBoxIndex]);

						Log.Debug("物品下标为" + _lotteryBoxIndex);
					}
				}
			}
			Facade.SendNotification(BackPackNotes.SHOW_BOX_LOTTERY_STATE);
		}
	}

	/// <summary>
	/// Replaces the list rather than clearing it, so a list already returned by the awards property
	/// keeps its old entries.
	/// </summary>
	public void ClearAwards(){
		_awards = new List<ItemGoods>();
	}

	private void _OnUseGoods(int errCode,UseGoods down=null){
		if (errCode == 0) {

			GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(down.goodsId);
		}
	}

	public void SetCurrentBoxId(int id, int time){
		_currentBoxId = id;
		getTime = time;
	}

	public int GetCurrentBoxId(){
		return _currentBoxId;
	}

	private void _OnSellGoods(int errCode,SellResult down=null)
	{
		if(errCode == 0)
		{
			Audio.PlayClip("SaleGood");
			SendNotification(BackPackNotes.SELL_GOODS_SUCCESS,down);
		}
	}

	private void _OnUpdateBackpack ()
	{
		SendNotification(BackPackNotes.BACKPACK_UPDATE);
	}

	public override void OnRemove()
	{
		base.OnRemove();
		ProtocolManager.RemoveListener<PtAction<SellResult>>(15522, _OnSellGoods);
		ProtocolManager.RemoveListener<PtAction<UseGoods>>(15550, _OnUseGoods);
		ProtocolManager.RemoveListener<PtAction<OpenBoxResultDown>>(15538, _OnOpenBoxResult);
		EventManager.RemoveListener<Action>(ItemManager.instance,"UPDATE_BACKPACK",_OnUpdateBackpack);
	}

	public void UseGoods(int heroId,int _goodsId,short count,int time = 0)
	{
		ProtocolManager.instance.SendMessage(15550,new RequestUseGoods{
			heroId = heroId,
			goodsId = _goodsId,
			useNum = count,
			time = time
		});
	}

	public void SellGoods(params int[] args)
	{
		// Three or more arguments add a time, and two send only id and count. Example:
		// SellGoods(1001, 5) sells five of goods 1001. args[1] is cast to ushort, so counts above
		// 65535 wrap.
		if (args.Length > 2) {
			ProtocolManager.instance.SendMessage (15522, new GoodsArrayExpire {
				goodsId = args [0],
				goodsNum = (ushort)args [1],
				time = args [2]
			});
		} else {
			ProtocolManager.instance.SendMessage (15522, new GoodsArrayExpire {
				goodsId = args [0],
				goodsNum = (ushort)args [1]
			});
		}
	}
}
