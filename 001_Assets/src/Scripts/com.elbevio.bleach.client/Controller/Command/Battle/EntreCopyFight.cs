/*
 * Sends the request to enter a stage battle for the turn carried in the notification, and builds
 * the battle data once the server replies. Execute stores the turn in _turn and registers
 * _OnEnterTurnComplete before sending. The callback unregisters itself, reads _turn and the reply,
 * opens DotaModule on success, then clears _turn. A party or turn that fails the checks is only
 * logged, and a nonzero reply code shows an alert instead.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using Config;
using NetProtocol;

/// <summary>
/// 提交进入副本战斗       
/// 
/// </summary>
public class EntreCopyFight : SimpleCommand
{
    /// <summary>
    /// The turn being entered. Execute sets it and the reply callback reads it, so it must still
    /// hold the sent turn when the reply arrives.
    /// </summary>
    private BookTurn _turn;
    public override void Execute(INotification notification)
    {
        _turn = notification.Body as BookTurn;

        List<int> heroIds = HeroManager.instance.GetTeamHeroIDs(1);
        GuildMercenaryData mercenaryData = HeroManager.instance.mercenaryData[1];
        // Team 1 and mercenary slot 1 form the party that is sent. A team with no heroes still
        // passes when a mercenary is present.
        if ( heroIds != null && (heroIds.Count > 0 || mercenaryData != null) )
        {
            if ( _turn  != null )
            {
                // The listener is registered before Send so that a reply arriving quickly is still
                // caught.
                ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Enter_copy_dataDown>>((int) Protocols.PT_ENTER_COPY_DATA, _OnEnterTurnComplete);
                // When there is no mercenary, both mercenary fields are sent as 0.
                ProtocolManager.Send((int) Protocols.PT_ENTER_COPY_DATA, new Enter_copy_dataUp
                {
                    turn_id = _turn.id,
                    type = (byte) _turn.type,
                    heroes = heroIds.ToArray(),
                    mercenaryPlayerId = mercenaryData != null ? mercenaryData.mercenaryData.playerId : 0,
                    mercenaryId = mercenaryData != null ? mercenaryData.mercenaryData.heroId : 0
                });
              
            }
            else
            {
                Log.Debug("Error: Enter copy error!");
            }
        }
        else
        {
            Log.Debug("Error: Enter copy error!");
        }
    }

    private void _OnEnterTurnComplete(int errCode, Enter_copy_dataDown down = null)
    {
        // Removing the listener first makes this handler run once per request.
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<Enter_copy_dataDown>>((int)Protocols.PT_ENTER_COPY_DATA, _OnEnterTurnComplete);
        if ( errCode == 0 )
        {
            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.type = _turn.type;
            data.id = _turn.id;
            data.isAuto = false;
            data.bgs = _turn.turn.bgs;
            data.musics = _turn.turn.musics;
            data.dotaMyData = HeroManager.instance.GetTeamHeroData(1);  
            data.dotaOppData = new List<List<HeroData>>();
            // Each order becomes one opposing wave. Every entry is turned into a cloned hero
            // template that carries the entry as its dynamic data, and each equip's dynamic data
            // is placed by its positionIndex.
            _turn.turn.orders.ForEach(o => 
                data.dotaOppData.Add(o.ConvertAll(h => 
            {
                HeroData hero = HeroManager.instance.GetHeroDataClone(h.tplID);
                hero.dynamicData = h;
                                 
                h.BuildEquipDynamicData(hero).ForEach(e => 
                {
                    hero.equips[e.positionIndex].dynamicData = e;
                });
                return hero;
            })));
            data.rewards = new List<MutualDotaData.DotaReward>();
            // Rewards are flattened into single units. For example, a reward with count 3 adds
            // three entries of count 1, and a count of 0 adds none.
            for ( int i = 0; i < down.rewards.Length; ++i )
            {
                Enter_copy_data_Reward reward = down.rewards[i];
                for ( int j = 0; j < reward.count; ++j )
                {
                    data.rewards.Add(new MutualDotaData.DotaReward
                     {
                         type = reward.type,
                         item_id = reward.item_id,
                         count = 1
                     });
                }
            }
			
			data.factor = down.factor;
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_ALERT", "进入副本失败：" + errCode);
        }
        _turn = null;
    }
}
