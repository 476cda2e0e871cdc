/*
 * Starts a single-player copy battle. Execute checks team 1 and its mercenary, registers a handler
 * for protocol 12902 and sends the enter request for the notification's BookTurn. The turn is held
 * in _turn between the send and the reply. The handler uses it to build a MutualDotaData from the
 * player's side, the configured enemy orders and the server's rewards, then opens DotaModule. The
 * handler clears _turn whether the reply succeeded or not.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Net.Protocol;
using Basic.Serialization;
using Basic.Core;
using Basic.UI;
using Basic;
using Config;
public class EnterCopyFightCmd : SimpleCommand
{
    /// <summary>
    /// The turn being entered. Execute sets it and the reply handler reads it, so it must not
    /// change until the reply arrives.
    /// </summary>
    BookTurn _turn;
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        _turn = notification.Body as BookTurn;
        List<int> heros = HeroManager.instance.GetTeamHeroIDs(1);
        GuildMercenaryData data = HeroManager.instance.mercenaryData[1];
        // A request goes out only when there is a turn and either at least one team hero or a
        // mercenary. heros must be non-null even when only a mercenary is used.
        if (heros != null && (heros.Count > 0 || data != null) && _turn != null)
        {
            // The listener is added before the send and removed inside the handler, so each
            // request is handled once.
            ProtocolManager.AddListener<PtAction<Enter_copy_dataDown>>(12902, _OnEnterTurnComplete);
            // Mercenary player and hero ids fall back to 0 when no mercenary is set.
            ProtocolManager.Send(12902, new Enter_copy_dataUp() { turn_id = _turn.id, type = (byte)(int)_turn.type, heroes = heros.ToArray(), mercenaryPlayerId = data != null ? data.mercenaryData.playerId : 0, mercenaryId = data != null ? data.mercenaryData.heroId : 0 });
        }
        else
        {
            Log.Debug("Error: Enter copy error!" + _turn);
        }
    }
    void _OnEnterTurnComplete(int errCode, Enter_copy_dataDown down = null)
    {
        ProtocolManager.RemoveListener<PtAction<NetProtocol.Enter_copy_dataDown>>(12902, _OnEnterTurnComplete);
        if (errCode == (int)ErrorCodes.OK)
        {
            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.type = _turn.type;
            data.id = _turn.id;
            data.isAuto = false;
            data.bgs = _turn.turn.bgs;
            data.musics = _turn.turn.musics;

            List<NetProtocol.HeroData> myHeros = new List<NetProtocol.HeroData>();
            List<NetProtocol.HeroData> localHeros = HeroManager.instance.GetTeamHeroData(1);
            if (localHeros != null)
            {
                myHeros.AddRange(localHeros);
            }
            // Mercenaries from the reply are appended after the local team, so their positions in
            // dotaMyData continue from the team count.
            for (int i = 0; i < down.mercenaries.Length; i++)
            {
                myHeros.Add(HeroManager.instance.UpdateData(down.mercenaries[i]));
            }
            data.dotaMyData = myHeros;
            for (int i = 0; i < data.dotaMyData.Count; i++)
            {
                data.dotaMyData[i].dynamicData.changeProperty = new HeroDynamicData.ChangeDotaData();
                // playerEnergy is indexed by position in dotaMyData, so it needs one entry for
                // each team hero plus each mercenary.
                data.dotaMyData[i].dynamicData.changeProperty.energy = _turn.turn.playerEnergy[i];
            }
            data.orderEnergy = new List<List<int>>();
            data.orderEnergy.Add(new List<int>(_turn.turn.order0Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order1Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order2Energy));

            data.dotaOppData = new List<List<HeroData>>();

            // Each configured order becomes a list of fresh hero clones. Every addData bonus is
            // added to the base value at the hero's gradeIndex; for example, add_attack 50 at
            // grade 2 raises baseAttack[2] by 50. Equipment dynamic data is placed by
            // positionIndex.
            _turn.turn.orders.ForEach(o =>
            {
                data.dotaOppData.Add(o.ConvertAll(h =>
                {
                    HeroData hero = HeroManager.instance.GetHeroDataClone(h.tplID);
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
                    hero.dynamicData = h;
                    h.BuildEquipDynamicData(hero).ForEach(e =>
                    {
                        hero.equips[e.positionIndex].dynamicData = e;
                    });
                    return hero;
                }));
            });

            data.rewards = new List<MutualDotaData.DotaReward>();
            foreach (var reward in down.rewards)
            {
                // Equipment rewards are split into one entry per item, so count 3 becomes three
                // entries of count 1. Other rewards keep their count in a single entry.
                if (reward.type == (int)RewardType.EQUIP)
                {
                    for (int i = 0; i < reward.count; i++)
                    {
                        data.rewards.Add(new MutualDotaData.DotaReward() { type = reward.type, item_id = reward.item_id, count = 1 });
                    }
                }
                else
                {
                    data.rewards.Add(new MutualDotaData.DotaReward() { type = reward.type, item_id = reward.item_id, count = reward.count });
                }
            }
            data.factor = down.factor;
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        }
        else
        {
        }
        // Cleared for both success and error replies.
        _turn = null;
    }
}
