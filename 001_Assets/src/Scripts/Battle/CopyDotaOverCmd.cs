/*
 * Ends a copy battle the same way as the activity command, with the same star rule and reply
 * handling, but on message 12903. It also sends the battle's id, and it closes a tutorial step
 * when one specific battle was fought.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CopyDotaOverCmd : SimpleCommand
{
    private byte _star;

    public override void Execute(INotification notification)
    {
        DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        _star = 0;
        if (dotaProxy.isWin)
        {
            int myAllHeroCount = dotaProxy.myHeroes.Count;
            int alivedHeroCount = Hero.allHeros.FindAll(h => h.isMine && h.state != HeroState.Die && !h.isPartner).Count;
            int deadHeroCount = myAllHeroCount - alivedHeroCount;
            // Stars run from 1 to 3 on a win: with 3 heroes and 1 alive, 3 - 2 gives 1; a loss
            // leaves the 0 set above.
            _star = (byte)Mathf.Max(1, 3 - deadHeroCount);
        }

        ProtocolManager.AddListener<PtAction>(12903, _OnGetCopyReward);
        ProtocolManager.Send(12903, new Get_copy_rewardUp()
        {
            star = dotaProxy.BuildResult(_star),
            turn_id = dotaProxy.data.id,
            process = dotaProxy.BuildSpecialData()
        });

        // Only battle id 100001001 ends the second-fight tutorial, and this fires right after the
        // send rather than waiting for the reply.
        if(dotaProxy.data.id == 100001001)
        {
            SendNotification("OVER_TOTURIAL", ToturialType.SECOND_FIGHT);
        }
    }
	
	void _OnGetCopyReward(int errCode)
	{
		// Unsubscribes before anything else so each Execute handles a single 12903 reply.
		ProtocolManager.RemoveListener<PtAction>(12903, _OnGetCopyReward);

		DotaProxy dotaProxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		if (errCode == 0)
        {
			SendNotification("DOTA_CLEAR_UI");
            if (dotaProxy.isWin)
            {
                // The energy reward count is shown on the reward screen as vit, next to the stars
                // kept from Execute.
                int vit = dotaProxy.data.rewards.Find(item => item.type == (ushort)RewardType.Energy).count;
                CopyDotaReward reward = Pool.GetUI("GUI_CopyReward").GetComponent<CopyDotaReward>();
                reward.UpdateContent(_star, dotaProxy.data, vit);
            }
            else
            {
                Pool.GetUI("GUI_CopyFail");
            }
        }
        else
        {
			// On an error the UI is cleared, the battle module is removed and the exit
			// notification is sent with the battle data and false.
			SendNotification("DOTA_CLEAR_UI");
            var data = dotaProxy.data;
            var result = dotaProxy.BuildResult(0);
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
            SendNotification("EXTERNAL_EXIT_DOTA", (new object[]{ data, false }));
        }
		
	}
}
