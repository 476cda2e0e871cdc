/*
 * Sends a treasure fight's result to the server and routes the reply to the UI. Non-partner heroes
 * are split into the player's side and the other side. A win or a timeout puts the player's side
 * in the win list; otherwise the sides swap. Winners carry HP, energy and max HP, and losers only
 * template and owner ids. The reply handler shows a reward or failure panel and refreshes plunder
 * info, or on error removes the Dota module. Either way it hides the defence-team panel and
 * unregisters itself.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net.Protocol;
using NetProtocol;
using Basic.Managers;

public class TreasureDotaCmd : SimpleCommand
{
	
	public TreasureDotaCmd()
	{}
	public override void Execute (INotification notification)
    {
		DotaProxy proxy = (DotaProxy)Facade.RetrieveProxy(DotaProxy.NAME);
		List<Hero> realMines = Hero.allHeros.FindAll(h=>h.isRealMine && !h.isPartner);
		List<Hero> simulator = Hero.allHeros.FindAll(h=>!h.isRealMine && !h.isPartner);

		List<Hero> winList = new List<Hero>();
		List<Hero> lostList = new List<Hero>();
		// A timeout is handled like a win here, so the player's heroes are listed as winners.
		if(proxy.isWin || proxy.isTimeOut)
		{
			winList = realMines;
			lostList = simulator;
		}
		else
		{
			winList = simulator;
			lostList = realMines;
		}

		//拼装结构
		WinPlayerList[] win = new WinPlayerList[winList.Count];
		for(int i=0; i< winList.Count;i++)
		{
			win[i] = new WinPlayerList()
			{
				heroTplId = winList[i].dynamicData.tplID,
				heroHp = winList[i].health,
				heroMp = (short)(winList[i].energy),
				heroMaxHp = winList[i].maxHealth,
				owerId = winList[i].dynamicData.ownerID
			};
		}

		LostPlayerList[] lost = new LostPlayerList[lostList.Count];
		for(int i = 0; i < lostList.Count; i++)
		{
			lost[i] = new LostPlayerList()
			{
				heroTplId = lostList[i].dynamicData.tplID,
				ownerId = lostList[i].dynamicData.ownerID
			};
		}

		ProtocolManager.AddListener<PtAction< Treasure_Fight_Result_Down[] >>((int)ProtocolSpace.TreasureResult, new PtAction<Treasure_Fight_Result_Down[]>(_OnTreasureFightResult));
		Basic.Managers.ProtocolManager.Send((int)ProtocolSpace.TreasureResult,
		                                    new Treasure_Fight_Result_Up()
		                                    {
												fightResult = (proxy.isWin || proxy.isTimeOut ) ? TreasureManager.Instance.fightResult : (short)0,
												winPlayerList =  win,
												lostPlayerList = lost,
												process = proxy.BuildSpecialData(),
												fight_data = proxy.BuildDotaSaveData()
			}
		);
	
		base.Execute(notification);
    }

	private void _OnTreasureFightResult(int errCode, Treasure_Fight_Result_Down[] down = null)
	{
		DotaProxy proxy = (DotaProxy)Facade.RetrieveProxy(DotaProxy.NAME);
		if (errCode == 0)
		{
			Facade.SendNotification("DOTA_CLEAR_UI");
			TreasureManager.Instance.treasureReward = down;
			// A timeout is reported as a win, but isWin is false, so a timeout still opens
			// GUI_CopyFail.
			if(proxy.isWin)
			{
				CopyDotaReward testPanelComp = Pool.GetUI("GUI_CopyReward").GetComponent<CopyDotaReward>();
				testPanelComp.UpdateContent(0, proxy.data);
			}
			else
			{
				Pool.GetUI("GUI_CopyFail");
			}

			Basic.Managers.ProtocolManager.Send((int)ProtocolSpace.GetPlunderListInfo);

			Facade.SendNotification("UPDATE_PLUNDER",proxy.isWin);

		}
		else
		{
			Facade.SendNotification("DOTA_CLEAR_UI");
			MutualDotaData data = proxy.data;
			short isWin = proxy.BuildResult(0);
			ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
			Facade.SendNotification("EXTERNAL_EXIT_DOTA", new object[]{data,false});
		}
		//隐藏面板
		Facade.SendNotification("HIDE_TREASUREDEFTEAMPANEL");

		// Removal at the end means each Execute handles one reply; the newly built delegate
		// matches because it has the same method and target.
		ProtocolManager.RemoveListener<PtAction< Treasure_Fight_Result_Down[] >>((int)ProtocolSpace.TreasureResult,new PtAction<Treasure_Fight_Result_Down[]>(_OnTreasureFightResult));
	}

}
