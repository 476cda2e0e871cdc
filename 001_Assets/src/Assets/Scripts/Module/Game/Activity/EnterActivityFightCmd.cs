/*
 * Starts an activity battle. It sends the stored team and any mercenary to the server under
 * protocol 27002, then waits for the reply. On success it builds a MutualDotaData from the turn
 * config and the reply: own heroes with starting energy, three opponent waves with their stat
 * bonuses and equipment, the rewards and the factor. It then hides every activity panel and starts
 * the battle module with that data.
 */
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EnterActivityFightCmd : SimpleCommand
{
    /// <summary>
    /// Kept across the request so that the reply handler can read the turn.
    /// </summary>
    private BookTurn _turn;

    public override void Execute(INotification notification)
    {
        _turn = (notification.Body as BookTurn);
        List<int> team = new List<int>();
        // Teams are stored under slot 100 together with the chapter's activity type; each activity
        // type has its own saved team.
        team = HeroManager.instance.GetTeamIDsFromPlayerPrefs(100, (int)_turn.chapter.chapter.activityType);
        GuildMercenaryData mercenaryData = HeroManager.instance.mercenaryData[100];

        // The fight is not started when no team is stored, or when the team is empty and no
        // mercenary is hired.
        if (team == null || (team.Count == 0 && mercenaryData == null))
        {
            Log.Debug("Error: Enter copy error!");
            return;
        }
        if (_turn != null)
        {
            // The listener is added just before sending, so the reply reaches this command
            // instance and its saved turn.
            ProtocolManager.AddListener(27002, new Basic.Net.Protocol.PtAction<Copy_active_fight_startDown>(_OnEnterTurnComplete));
            ProtocolManager.Send(27002, new Copy_active_fight_startUp
            {
                copy_id = _turn.id,
                heros = team.ToArray(),
                mercenaryPlayerId = mercenaryData != null ? mercenaryData.mercenaryData.playerId : 0,
                mercenaryId = mercenaryData != null ? mercenaryData.mercenaryData.heroId : 0,
            });
        }
    }

    /// <summary>
    /// Handles the fight-start reply. A non-zero errCode leaves everything as it was, with no
    /// battle and panels untouched.
    /// </summary>
    void _OnEnterTurnComplete(int errCode, Copy_active_fight_startDown down = null)
    {
        // The listener is removed before anything else, so it answers only this one request.
        ProtocolManager.RemoveListener(27002, new Basic.Net.Protocol.PtAction<Copy_active_fight_startDown>(_OnEnterTurnComplete));
        if (errCode == 0)
        {
            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.type = _turn.type;
            data.id = _turn.id;
            data.isAuto = false;
            data.bgs = _turn.turn.bgs;
            data.musics = _turn.turn.musics;

            List<HeroData> team = new List<HeroData>();
            List<int> teamData = HeroManager.instance.GetTeamIDsFromPlayerPrefs(100,(int)_turn.chapter.chapter.activityType);
            if (teamData != null && teamData.Count > 0)
            {
                // Stored template ids are mapped to the heroes in HeroManager.mercenaries with a
                // matching tplID. The heroes the server sends back are then appended after them.
                team.AddRange(teamData.ConvertAll(id =>
                {
                    return HeroManager.instance.mercenaries.Find(m => m.tplID == id);
                }));
            }

            for (int i = 0; i < down.mercenaries.Length; i++)
            {
                team.Add(HeroManager.instance.UpdateData(down.mercenaries[i]));
            }
            data.dotaMyData = team;
            // Starting energy is taken by team position: hero i gets playerEnergy[i]. The turn
            // must list an energy value for every hero in the combined team.
            for (int i = 0; i < data.dotaMyData.Count; i++)
            {
                data.dotaMyData[i].dynamicData.changeProperty = new HeroDynamicData.ChangeDotaData();
                data.dotaMyData[i].dynamicData.changeProperty.energy = _turn.turn.playerEnergy[i];
            }
            // One energy list per opponent order, from order0 to order2, in that order.
            data.orderEnergy = new List<List<int>>();
            data.orderEnergy.Add(new List<int>(_turn.turn.order0Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order1Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order2Energy));
            data.dotaOppData = new List<List<HeroData>>();

            // Each order in the turn becomes one opponent wave. Each entry is rebuilt from its
            // template, uses the entry itself as dynamic data, and has its addData bonuses added
            // at its own gradeIndex.
            _turn.turn.orders.ForEach(o =>
            {
                data.dotaOppData.Add(o.ConvertAll(h =>
                {
                    HeroData hero = HeroManager.instance.GetHeroDataClone(h.tplID);
                    hero.dynamicData = h;
                    hero.baseMaxEnergy[h.gradeIndex] += h.addData.add_maxMaxEnergy;
                    hero.baseMaxHealth[h.gradeIndex] += h.addData.add_maxHp;
                    hero.baseAttack[h.gradeIndex] += h.addData.add_attack;
                    hero.baseMagic[h.gradeIndex] += h.addData.add_magic;
                    hero.baseDefense[h.gradeIndex] += h.addData.add_defense;
                    hero.baseAntiMagic[h.gradeIndex] += h.addData.add_antiMagic;
                    hero.basePhyCrit[h.gradeIndex] += h.addData.add_phyCrit;
                    hero.baseMagicCrit[h.gradeIndex] += h.addData.add_magicCrit;
                    hero.baseDodge[h.gradeIndex] += h.addData.add_dodge;
                    hero.basePhyPen[h.gradeIndex] += h.addData.add_phyPen;
                    hero.baseMagicPen[h.gradeIndex] += h.addData.add_magicPen;
                    hero.baseVampire[h.gradeIndex] += h.addData.add_vampire;
                    hero.baseCure[h.gradeIndex] += h.addData.add_cure;
                    hero.baseAttackSpeed[h.gradeIndex] += h.addData.add_attackSpeed;
                    hero.baseEnergyCostDec[h.gradeIndex] += h.addData.add_energyCostDec;
                    hero.baseMoveSpeed[h.gradeIndex] += h.addData.add_moveSpeed;
                    // Each built equipment record is placed in the equips slot given by its
                    // positionIndex.
                    h.BuildEquipDynamicData(hero).ForEach(e => hero.equips[e.positionIndex].dynamicData = e);
                    return hero;
                }));
            });

            data.rewards = new List<MutualDotaData.DotaReward>();
            foreach (var reward in down.rewards)
            {
                // Rewards of type 3 are split into single entries: a type-3 reward with reward_num
                // 3 gives three entries of count 1. Every other type stays as one entry with the
                // full count.
                if (reward.reward_type == 3)
                {
                    for (int i = 0; i < reward.reward_num; i++)
                    {
                        data.rewards.Add(new MutualDotaData.DotaReward
                        {
                            type = reward.reward_type,
                            item_id = reward.reward_id,
                            count = 1
                        });
                    }
                    continue;
                }
                data.rewards.Add(new MutualDotaData.DotaReward
                {
                    type = reward.reward_type,
                    item_id = reward.reward_id,
                    count = reward.reward_num
                });
            }

            data.factor = down.factor;

            // All four activity panels are hidden before the battle module is added, so none stays
            // open over the battle.
            SendNotification(ActivityNotes.HIDE_ACTIVITY_LEVEL_PANEL);
            SendNotification(ActivityNotes.HIDE_ACTIVITY_DETAILS_PANEL);
            SendNotification(ActivityNotes.HIDE_GUILD_EXPEDITION_DETAIL_PANEL);
            SendNotification(ActivityNotes.HIDE_ACTIVITY_BATTLE_PANEL);
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        }
    }
}
