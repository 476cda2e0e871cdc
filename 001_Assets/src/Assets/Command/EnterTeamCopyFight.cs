/*
 * Starts a team copy battle using the same request-and-reply pattern as the single-player entry,
 * but with team slot 14 and protocol 30305. Execute stores the BookTurn in _turn and sends the
 * team and mercenary. The reply handler needs both an OK code and a still-set _turn. It merges the
 * configured enemy orders with the server's per-enemy hp, max hp, mp and lowest hp. Enemies at hp
 * 0 are kept out of the fighting lists but stay in the full roster, and the battle opens with no
 * rewards.
 */
using System;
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

public class EnterTeamCopyFightCmd : SimpleCommand
{
    /// <summary>
    /// The turn being entered, held from the send until the reply handler clears it.
    /// </summary>
    BookTurn _turn;
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        _turn = notification.Body as BookTurn;
        List<int> heros = HeroManager.instance.GetTeamHeroIDs(14);
        GuildMercenaryData data = HeroManager.instance.mercenaryData[14];
       
        // Needs a turn and at least one hero or a mercenary; a null hero list blocks the request.
        if (heros != null && ( heros.Count > 0 || data != null) && _turn != null)
        {
            ProtocolManager.AddListener<PtAction<EnterTeamCopyFightDown>>(30305, _OnEnterTurnComplete);
            ProtocolManager.Send(30305, new EnterTeamCopyFightUp() {turnId = _turn.id , heroes = heros.ToArray(), mercenaryPlayerId = data != null ?data.mercenaryData.playerId : 0, mercenaryId =  data !=  null ? data.mercenaryData.heroId : 0});
        }
        else
        {
            Log.Debug("Error: Enter copy error!" + _turn);
        }
    }
    void _OnEnterTurnComplete(int errCode, EnterTeamCopyFightDown down = null)
    {
        // Removed first, so the handler runs once per request even on an error code.
        ProtocolManager.RemoveListener<PtAction<EnterTeamCopyFightDown>>(30305, _OnEnterTurnComplete);
        Log.Debug(" =======>> enter " + errCode + " : " + (_turn == null));
        // Also requires _turn, so a reply that arrives after _turn was cleared builds nothing.
        if (errCode == (int)ErrorCodes.OK && _turn != null)
        {

            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
            data.type = _turn.type;
            data.id = _turn.id;
            data.isAuto = false;
            data.bgs = _turn.turn.bgs;
            data.musics = _turn.turn.musics;


            List<NetProtocol.HeroData> myHeros = new List<NetProtocol.HeroData>();

            List<NetProtocol.HeroData> localHeros = HeroManager.instance.GetTeamHeroData(14);
            if (localHeros != null)
            {
                myHeros.AddRange(localHeros);
            }

            // Mercenaries from the reply follow the local team, matching their positions in
            // playerEnergy.
            for (int i = 0; i < down.mercenaries.Length; i++)
            {
                myHeros.Add(HeroManager.instance.UpdateData(down.mercenaries[i]));
            }
            data.dotaMyData = myHeros;
            for (int i = 0; i < data.dotaMyData.Count; i++)
            {
                data.dotaMyData[i].dynamicData.changeProperty = new HeroDynamicData.ChangeDotaData();
                data.dotaMyData[i].dynamicData.changeProperty.energy = _turn.turn.playerEnergy[i];

                // Player heroes start with hurtOther and mp at 0.
                data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData();
                data.dotaMyData[i].dynamicData.other.hurtOther = 0;
                data.dotaMyData[i].dynamicData.other.mp = 0;

            }


            data.orderEnergy = new List<List<int>>();
            data.orderEnergy.Add(new List<int>(_turn.turn.order0Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order1Energy));
            data.orderEnergy.Add(new List<int>(_turn.turn.order2Energy));


            data.dotaOppData = new List<List<HeroData>>();
            // oppDatas keeps every enemy of every order, while dotaOppData keeps only those still
            // alive.
            data.oppDatas = new List<List<HeroData>>();
            for( int i = 0 ; i < _turn.turn.orders.Count; ++i)
            {
                // Server order ids are 1-based, so config order i matches orderId i + 1. Each
                // order is expected to have an entry in oppHeroes.
                var orderData = Array.Find(down.oppHeroes, it => it.orderId == i + 1);

                List<HeroData> tempOppHeroData = new List<HeroData>();
                List<HeroData> heros = new List<HeroData>();

                List<HeroDynamicData> orderHeroData = _turn.turn.orders[i];
                for ( int j = 0 ; j < orderHeroData.Count; ++j)
                {
                    HeroDynamicData h = orderHeroData[j];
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

                   // The enemy's server state is found by matching oppHeroId to the config
                   // turnEnemyId. Its hp, max hp and mp then replace the config values on h.
                   var oppData =  Array.Find( orderData.oppHero, it => it.oppHeroId == h.turnEnemyId);
                    
                    h.other = new HeroDynamicData.OtherDotaData()
                    {
                        hp  = oppData.hp,
                        maxHp = oppData.maxHp,
                        mp = oppData.mp
                    };
                    hero.lowestHp = oppData.lowestHp;
                    // An enemy at hp 0 is left out of this order's fighting list but is still
                    // added to the full roster below.
                    if (h.other.hp != 0)
                    {
                        tempOppHeroData.Add(hero);
                    }

                    heros.Add(hero);
                }
                // An order whose enemies are all at hp 0 adds no list at all, so dotaOppData can
                // hold fewer orders than oppDatas. With three orders and the first fully cleared,
                // dotaOppData holds two.
                if( tempOppHeroData.Count > 0)
                    data.dotaOppData.Add(tempOppHeroData);

                data.oppDatas.Add(heros);
            }

            // Rewards stay empty for this battle.
            data.rewards = new List<MutualDotaData.DotaReward>();
            data.factor = down.factor;
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        }
        _turn = null;
    }
}
