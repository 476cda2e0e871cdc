/*
 * Reports an expedition battle to the server on message 26005. All non-partner heroes are split
 * into a winning and a losing side by isRealMine. Each winner records its template id, health, max
 * health, energy and owner, and each loser records its template id and owner. A timeout counts as
 * a win for the player's side, both in this split and in the result byte. The reply handler then
 * shows the reward or failure screen, or leaves the battle on an error.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Log.Debug("远征战斗结算");
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        List<Hero> winHeroList = Hero.allHeros.FindAll(h => h.isRealMine && !h.isPartner);
        List<Hero> losHeroList = Hero.allHeros.FindAll(h => !h.isRealMine && !h.isPartner);
        Log.Debug("proxy.isWin " + dotaProxy.isWin);
        Log.Debug("proxy.isTimeOut " + dotaProxy.isTimeOut);
        // On a win or a timeout the player's real heroes form the winning side; otherwise the
        // other side's heroes do.
        if (dotaProxy.isWin || dotaProxy.isTimeOut)
        {
            winHeroList = Hero.allHeros.FindAll(h => h.isRealMine && !h.isPartner);
            losHeroList = Hero.allHeros.FindAll(h => !h.isRealMine && !h.isPartner);
        }
        else
        {
            winHeroList = Hero.allHeros.FindAll(h => !h.isRealMine && !h.isPartner);
            losHeroList = Hero.allHeros.FindAll(h => h.isRealMine && !h.isPartner);
        }

        int i = 0;
        WinPlayerList[] winPlayerList = new WinPlayerList[winHeroList.Count];
        for (i = 0; i < winHeroList.Count; i++)
        {
            winPlayerList[i] = new WinPlayerList()
            {
                heroTplId = winHeroList[i].dynamicData.tplID,
                heroHp = dotaProxy.isTimeOut ? 0 : winHeroList[i].health < 0 ? 0:  winHeroList[i].health,
                heroMaxHp = winHeroList[i].maxHealth,
                heroMp = (short)winHeroList[i].energy,
                owerId = winHeroList[i].dynamicData.ownerID
            };
        }
        // Losers carry only template id and owner, with no health or energy.
        LostPlayerList[] lostPlayerList = new LostPlayerList[losHeroList.Count];
        for (i = 0; i < losHeroList.Count; i++)
        {
            lostPlayerList[i] = new LostPlayerList()
            {
                heroTplId = losHeroList[i].dynamicData.tplID,
                ownerId = losHeroList[i].dynamicData.ownerID
            };
        }

        ProtocolManager.AddListener<PtAction>(26005, _OnExpeditionFightResult);
        ProtocolManager.Send(26005, new ExpeditionFightResultUp()
        {
            fightResult = dotaProxy.BuildResult((dotaProxy.isWin || dotaProxy.isTimeOut) ? (byte)1 : (byte)0),
            winPlayerList = winPlayerList,
            lostPlayerList = lostPlayerList,
            process = dotaProxy.BuildSpecialData()
        });
    }

    void _OnExpeditionFightResult(int errCode)
    {
        ProtocolManager.RemoveListener<PtAction>(26005, _OnExpeditionFightResult);

        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (errCode == 0)
        {            
            SendNotification("DOTA_CLEAR_UI");
            // Only isWin opens the reward screen, so a timeout that was reported to the server as
            // a win still shows the failure screen.
            if (dotaProxy.isWin)
            {
                CopyDotaReward reward = Pool.GetUI("GUI_CopyReward").GetComponent<CopyDotaReward>();
                // Expedition rewards are shown with zero stars and zero energy.
                reward.UpdateContent(0, dotaProxy.data, 0);
            }
            else
            {
                Pool.GetUI("GUI_CopyFail");
            }
        }
        else
        {
            // On a server error the battle module is removed and the exit notification is sent
            // with the battle data and false.
            SendNotification("DOTA_CLEAR_UI");
            var data = dotaProxy.data;
            var result = dotaProxy.BuildResult(0);
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
            SendNotification("EXTERNAL_EXIT_DOTA", (new object[] { data, false }));
        }

    }
}
