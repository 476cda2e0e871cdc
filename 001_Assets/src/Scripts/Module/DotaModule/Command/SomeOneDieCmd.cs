/*
 * Turns a hero's death notification into reward pickups on the battle UI. The notification body is
 * the dying Hero, and the DotaProxy's type picks the drop rule. Normal, Elite, Prediction and
 * Activity battles spend the coin and item counts stored in the proxy under the enemy's id.
 * TeamCopy battles look up the enemy's HP-threshold drops and also add each dropped item to the
 * proxy's reward list. Both paths map the hero's world position to a UI offset before taking
 * reward objects from the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using ClientServerCommunication;
public class SomeOneDieCmd : SimpleCommand
{
	/// <summary>
	/// Goes up by one on every coin drop made by this command instance and is not reset here, so
	/// each coin pickup gets its own shiftCount.
	/// </summary>
	private int coinIndex = 0;
	public SomeOneDieCmd()
	{}
	public override void Execute ( INotification notification)
	{
		Hero dier = notification.Body as Hero;
		DotaProxy proxy = (DotaProxy)Facade.RetrieveProxy(DotaProxy.NAME);
		// Any DotaType not listed falls to default and drops nothing.
		switch(proxy.type)
		{
		case DotaType.Normal:
		case DotaType.Elite:
		case DotaType.Prediction:
		case DotaType.Activity:
			_DropNormal (proxy,dier);
			break;
		case DotaType.TeamCopy:
			_DropTeamCopy(proxy,dier);
			break;
		default:
			break;
		}		
	}

	//掉落星币
	private void _DropCoin( int dropCoin, Hero dier, DotaMediator mediator)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(dier.position);				
		// The screen point is moved so the screen centre is the origin, then divided by half the
		// screen width and scaled by the reward parent's local position. Example: on a 1280-wide
		// screen, x = 960 becomes 320, then 320*2/1280 = 0.5, times the parent x.
		pos.x -= Screen.width/2;
		pos.x = pos.x*2.0f/Screen.width * mediator.dotaUI.rewardParentPos.localPosition.x;
		pos.y -= Screen.height/2;
		pos.y = pos.y*2.0f/Screen.width * mediator.dotaUI.rewardParentPos.localPosition.y;
		GameObject rewardGo = Pool.Get("GUI_DotaCoinReward",((Component)mediator.dotaUI).gameObject.transform, pos,Quaternion.identity);
		ItemRewardDroper dropComponent = Pool.GetComponent<ItemRewardDroper>(rewardGo);
		coinIndex ++;
		dropComponent.shiftCount = coinIndex;
		// The target is the coin pickup point plus the parent offset, so it is in the same space
		// as pos.
		dropComponent.pickupedPos = mediator.dotaUI.coinPickupPos.localPosition + mediator.dotaUI.rewardParentPos.localPosition;
		dropComponent.type = PickUpType.Gold;
		dropComponent.rightBorderX = mediator.dotaUI.rewardParentPos.localPosition.x;
		dropComponent.Drop();
		dropComponent.rewardCount = dropCoin;
	}

	//掉落物品
	private void _DropGoods(int dropCount, Hero dier, DotaMediator mediator, int useDefineItemId = -1)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(dier.position);				
		pos.x -= Screen.width/2;
		pos.x = pos.x*2.0f/Screen.width * mediator.dotaUI.rewardParentPos.localPosition.x;
		pos.y -= Screen.height/2;
		pos.y = pos.y*2.0f/Screen.width * mediator.dotaUI.rewardParentPos.localPosition.y;
		// Depth is cleared so every goods box sits at z = 0 under the UI parent.
		pos.z = 0.0f;
		// One pooled box is made per unit; shiftCount restarts at 0 on each call.
		for(int i =0; i< dropCount;i ++)
		{
			GameObject rewardGo = Pool.Get("GUI_DotaGoodReward",((Component)mediator.dotaUI).gameObject.transform, pos,Quaternion.identity);
			ItemRewardDroper dropComponent = Pool.GetComponent<ItemRewardDroper>(rewardGo);
			dropComponent.shiftCount = i;
			dropComponent.pickupedPos = mediator.dotaUI.itemPickupPos.localPosition + mediator.dotaUI.rewardParentPos.localPosition;
			dropComponent.type = PickUpType.Goods;
			dropComponent.rewardIcon.SetDimensions(70,56);
			dropComponent.rewardIcon.spriteName = "crusade_box_gold_closed";
			dropComponent.rightBorderX = mediator.dotaUI.rewardParentPos.localPosition.x;
			// The default -1 is kept for normal drops; team-copy drops pass the real item id.
			dropComponent.useDefineItemId = useDefineItemId;
			dropComponent.Drop();
		}
	}

	//正常掉落 怪死亡 掉金币 掉物品
	private void _DropNormal( DotaProxy proxy, Hero dier)
	{
		// Only enemy heroes that have an entry in heroDotaDynamicData drop anything.
		if(!dier.isRealMine && proxy.heroDotaDynamicData.ContainsKey(dier.dynamicData.id))
		{
			DotaMediator mediator = (DotaMediator)Facade.RetrieveMediator(DotaMediator.NAME);
			if(proxy.heroDotaDynamicData[dier.dynamicData.id].dropCoin > 0)
			{
				_DropCoin(proxy.heroDotaDynamicData[dier.dynamicData.id].dropCoin, dier, mediator);
				// Zeroing after the drop means a repeated notification for the same id drops no
				// more coins.
				proxy.heroDotaDynamicData[dier.dynamicData.id].dropCoin = 0;
			}

			if(proxy.heroDotaDynamicData[dier.dynamicData.id].dropCount > 0)
			{
				_DropGoods(proxy.heroDotaDynamicData[dier.dynamicData.id].dropCount, dier, mediator);
				proxy.heroDotaDynamicData[dier.dynamicData.id].dropCount = 0;
			}
		}
	}


	//限时掉落 怪死亡 掉物品
	private void _DropTeamCopy(DotaProxy proxy, Hero dier)
	{
		if(!dier.isRealMine)
		{
			DotaMediator mediator = (DotaMediator)Facade.RetrieveMediator(DotaMediator.NAME);

			List<TurnEnemyDropItem> turnEnemyDropItems = BookManager.instance.GetTurnEnemyDropItem(dier.dynamicData.turnEnemyId);
			// Keeps the thresholds below the lowest HP seen so far that current health has reached
			// or passed. Example: lowestHp 1000, health 400 and thresholds 800/500/300 select 800
			// and 500.
			List<TurnEnemyDropItem> drops = turnEnemyDropItems.FindAll(it=>it.dropHp < dier.baseData.lowestHp && !(dier.health > it.dropHp));
			if(drops != null && drops.Count >0  )
			{
				// Storing current health as the new lowest makes crossed thresholds fail the first
				// test next time, so each threshold drops once.
				dier.baseData.lowestHp = dier.health;
				for(int i = 0; i < drops.Count; i++)
				{
					for(int j=0; j< drops[i].dropItems.Count; j++)
					{
						// One box is made per item, tagged with that item's id.
						_DropGoods(1,dier,mediator,drops[i].dropItems[j].item_id);

						proxy.data.rewards.Add(new MutualDotaData.DotaReward()
						                       {
							 
							type = drops[i].dropItems[j].type,
							item_id = drops[i].dropItems[j].item_id,
							count = drops[i].dropItems[j].count
                        });
					}
				}

			}

		}
	}

}
