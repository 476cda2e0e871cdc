/*
 * Reports the end of a team-copy fight to the server and shows the reward panel when the reply
 * arrives. Execute adds up the damage done by the player's heroes and builds one OrderData per
 * enemy wave. Passed waves send ids only, waves not reached send full max HP, and the current wave
 * sends each enemy's remaining health. Unfinished HP builds up in _lastTotalHp. _OnGetCopyReward
 * is registered before sending; it removes itself, asks for copy info again, and then either opens
 * the reward panel or exits the fight.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net.Protocol;
using NetProtocol;
using Basic.Managers;

public class TeamCopyDotaOverCmd : SimpleCommand
{
	/// <summary>
	/// These two fields are filled by Execute, read by the reply handler, and reset to zero only
	/// after a successful reply.
	/// </summary>
	private int _lastTotalHp;
	private int _totalDamage;
	public TeamCopyDotaOverCmd()
	{}
	public override void Execute ( INotification notification)
    {
		DotaProxy proxy = (DotaProxy)Facade.RetrieveProxy(DotaProxy.NAME);
		foreach(HeroData h in proxy.myHeroes)
		{
			_totalDamage  += h.dynamicData.other.hurtOther;
		}

		OrderData[] orderDatas = new OrderData[proxy.data.oppDatas.Count];
		for(int i=0; i< orderDatas.Length; i++)
		{
			orderDatas[i] = new OrderData(){orderId = i+1};
			orderDatas[i].enemyData = new EnemyData[proxy.data.oppDatas[i].Count];
			// Index of the current wave. Example: 5 waves, orderCount 5 and order 3 give 5-(5-3) =
			// 3, so indices 0–2 take the first branch, 4 the second and 3 the last.
			int lastOrder =  orderDatas.Length - (proxy.orderCount - proxy.order);
			if(i< lastOrder) //已经过了的 不需要再发送
			{
				for(int j=0; j< orderDatas[i].enemyData.Length; j++)
				{
					orderDatas[i].enemyData[j] = new EnemyData(){enemyId = proxy.data.oppDatas[i][j].dynamicData.turnEnemyId };
				}			 
			}
			else if(i > lastOrder) //没有到达 
			{
				for(int j=0; j< orderDatas[i].enemyData.Length; j++)
				{
					orderDatas[i].enemyData[j] = new EnemyData(){enemyId = proxy.data.oppDatas[i][j].dynamicData.turnEnemyId, hp = proxy.data.oppDatas[i][j].dynamicData.other.maxHp};
					_lastTotalHp += orderDatas[i].enemyData[j].hp;
				}
			}
			else //到达最后一波
			{
				List<Hero> enemys = Hero.allHeros.FindAll(h=>!h.isRealMine);
				for(int j=0; j< orderDatas[i].enemyData.Length; j++)
				{
					orderDatas[i].enemyData[j] = new EnemyData(){enemyId = proxy.data.oppDatas[i][j].dynamicData.turnEnemyId };
					//找到对应的英雄
					Hero temp = enemys.Find(it=>it.dynamicData.turnEnemyId == proxy.data.oppDatas[i][j].dynamicData.turnEnemyId);
					if(temp != null)
					{
						// Negative health is sent as 0; an enemy not found in Hero.allHeros adds
						// nothing to _lastTotalHp.
						orderDatas[i].enemyData[j].hp = temp.health < 0 ? 0 : temp.health;
						_lastTotalHp += orderDatas[i].enemyData[j].hp;
					}
				}
			}
		}

		//获取奖励数据
		ProtocolManager.AddListener<PtAction< TeamCopyFightOverDown >>((int)ProtocolSpace.TeamCopyFightOver, new PtAction<TeamCopyFightOverDown>(_OnGetCopyReward));
		Basic.Managers.ProtocolManager.Send((int)ProtocolSpace.TeamCopyFightOver,
		                                    new TeamCopyFightOverUp()
		                                    {
												fightResult = proxy.isWin ? proxy.BuildResult(1): proxy.BuildResult(0),
												totalDamage = _totalDamage,
												specialData = proxy.BuildSpecialData(),
												orderData = orderDatas
			}
		);
    }
	private void _OnGetCopyReward(int errCode, TeamCopyFightOverDown down)
	{
		Basic.Managers.ProtocolManager.Send((int)ProtocolSpace.GetTeamCopyInfo);

		ProtocolManager.RemoveListener<PtAction< TeamCopyFightOverDown >>((int)ProtocolSpace.TeamCopyFightOver,new PtAction<TeamCopyFightOverDown>(_OnGetCopyReward));
		DotaProxy proxy = (DotaProxy)Facade.RetrieveProxy(DotaProxy.NAME);
		if (errCode == 0)
		{
			HeroData hero;
			int totalHp = 0;
			int curTotalHp = 0;
			for(int i = 0; i < proxy.data.oppDatas.Count; i++)
			{
				for( int j = 0; j < proxy.data.oppDatas[i].Count; j++)
				{
					hero = proxy.data.oppDatas[i][j];
					if(hero != null)
					{
						curTotalHp += hero.dynamicData.other.hp;
						totalHp    += hero.dynamicData.other.maxHp;
	                }
				}

			}
			Log.Debug(" =====>> " + _lastTotalHp + " / " + curTotalHp + " / " +totalHp + " : " + _totalDamage + " percent: " + (curTotalHp -_lastTotalHp)/(totalHp*1.0f));
			Facade.SendNotification("DOTA_CLEAR_UI");
			TeamCopyDotaReward dotaRewardPanel = Pool.GetUI("GUI_TeamCopyReward").GetComponent<TeamCopyDotaReward>();

			// Passes HP lost according to proxy data (totalHp - curTotalHp) and according to the
			// values sent (totalHp - _lastTotalHp). Example: totalHp 10000 and _lastTotalHp 4000
			// give 6000.
			dotaRewardPanel.UpdateContent(down,proxy.data, totalHp- curTotalHp,totalHp - _lastTotalHp, totalHp, _totalDamage );

			_lastTotalHp = 0;
			_totalDamage = 0;
		}
		else
		{
			// On an error no reward panel is shown; the fight data goes to the exit notification
			// with false.
			Facade.SendNotification("DOTA_CLEAR_UI");
			MutualDotaData data = proxy.data;
			short isWin = proxy.BuildResult(0);
			ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
			Facade.SendNotification("EXIT_TEAM_COPY_FIGHT", new object[]{data, false});
		}
	}




}
