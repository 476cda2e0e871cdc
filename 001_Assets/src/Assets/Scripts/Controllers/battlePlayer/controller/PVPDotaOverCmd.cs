/*
 * Sends the PVP fight result to the server and handles the reply. The result flag, the special
 * process data and the saved fight data all come from the proxy, and message id 22003 is used for
 * both the listener and the send. On success the replay-over signal is sent. On any error the UI
 * is cleared, DotaModule is removed and EXTERNAL_EXIT_DOTA is sent with the proxy data and false.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;

public class PVPDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        Log.Debug("PVPDotaOverCmd");
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        System.Collections.Generic.List<Hero> heros = Hero.allHeros.FindAll(h => h.isRealMine && !h.isPartner);
        System.Collections.Generic.List<Hero> enemys = Hero.allHeros.FindAll(h => !h.isRealMine && !h.isPartner);
        System.Collections.Generic.List<Hero> winners = null;
        System.Collections.Generic.List<Hero> losers = null;
        if (proxy.isWin)
        {
            winners = heros;
            losers = enemys;
        }
        else
        {
            winners = enemys;
            losers = heros;
        }

        // The listener is added before Send so that it is in place for the reply;
        // _OnPVPFightResult removes it again first thing.
        ProtocolManager.AddListener<PtAction>(22003, new PtAction(_OnPVPFightResult));
        ProtocolManager.Send(
            22003,
            new Pvp_fight_resultUp {
                is_win = proxy.BuildResult(proxy.isWin ? (byte)1 : (byte)0),
                process = proxy.BuildSpecialData(),
                fight_data = proxy.BuildDotaSaveData()
            }
        );
    }

    void _OnPVPFightResult(int errCode)
    {
        ProtocolManager.RemoveListener<PtAction>(22003, new PtAction(_OnPVPFightResult));
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        if (errCode == 0)
        {
            SendNotification("FIGHT_QUICK_MATCH_REPLAY_OVER");
        }
        else
        {
            Facade.SendNotification("DOTA_CLEAR_UI");
            MutualDotaData mData = proxy.data;
            short result = proxy.BuildResult(0);
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
            Facade.SendNotification(
                "EXTERNAL_EXIT_DOTA",
                new object[] {
                    mData,
                    false
                }
            );
        }
    }
}
