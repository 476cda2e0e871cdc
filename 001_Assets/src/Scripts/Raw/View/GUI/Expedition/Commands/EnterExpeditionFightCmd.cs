/*
 * Asks the server to start an expedition battle and, on success, builds the battle setup and opens
 * it. Execute reads the expedition team's hero ids and mercenary, registers a reply listener and
 * sends them, using 0 for the mercenary owner and hero when there is none. _OnEnterFightComplete
 * removes that listener on any reply. Only for error code 0 does it hide the two expedition
 * panels, put the player's side, one opponent group, the rewards and the factor into a
 * MutualDotaData, and add a DotaModule with it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;
using System.Collections.Generic;
using Basic;
using Basic.Net.Protocol;

using System.Linq;

public class EnterExpeditionFightCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        List<int> fightHeroList = HeroManager.instance.GetTeamHeroIDs((byte)GuildDotaRealTeamType.Expedition);
        GuildMercenaryData fightMercenary = HeroManager.instance.mercenaryData[(byte)GuildDotaRealTeamType.Expedition];
        // A null hero list always fails, even with a mercenary; an empty list passes only when a
        // mercenary is set.
        if (fightHeroList != null && (fightHeroList.Count > 0 || fightMercenary != null))
        {
            // The listener is added before sending so that it is in place when the reply arrives.
            ProtocolManager.AddListener<PtAction<Expedition_FightDown>>((int)Protocol.Expedition_Fight, _OnEnterFightComplete);
            ProtocolManager.Send((int)Protocol.Expedition_Fight, new Expedition_FightUp()
            {
                fightHeroList = fightHeroList.ToArray(),
                mercenaryOwnerId = fightMercenary == null?0:fightMercenary.mercenaryData.playerId,
                mercenaryId = fightMercenary == null?0:fightMercenary.mercenaryData.heroId
            });
        }
        else
        {
            Log.Debug("Error: Enter expedition error!");
        }
    }

    private void _OnEnterFightComplete(int errCode, Expedition_FightDown down = null)
    {
        // Removed first, for success and error alike, so repeated commands don't pile up handlers.
        // Any nonzero code ends here with no further action.
        ProtocolManager.RemoveListener<PtAction<Expedition_FightDown>>((int)Protocol.Expedition_Fight, _OnEnterFightComplete);
        if (errCode == 0)
        {
            SendNotification("HIDE_EXPEDITION_PANEL");
            SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");

            MutualDotaData data = new MutualDotaData();
            data.isSimulation = false;
			data.type = DotaType.Expedition;
			data.id = 0;
            data.bgs = new string[0];
            data.isAuto = false;
            
            //我方阵容
            List<HeroData> temp = new List<HeroData>();
            List<HeroData> temp1 = HeroManager.instance.GetTeamHeroData((byte)GuildDotaRealTeamType.Expedition);
            if (temp1 != null)
            {
                temp.AddRange(temp1);
            }
            // Mercenaries returned in the reply follow the team heroes, each turned into HeroData
            // by UpdateData; a successful reply is expected to carry down.
            for (int i = 0; i < down.mercenaries.Length; i++)
            {
                temp.Add(HeroManager.instance.UpdateData(down.mercenaries[i]));
            }
            data.dotaMyData = temp;

            for (int i = 0; i < data.dotaMyData.Count; i++)
            {
                // Hp and mp carried over from earlier fights are looked up by owner id and
                // template id; owner 1001 with template 12 gives the key "1001_12". Heroes with no
                // entry get a fresh OtherDotaData with default fields.
                if (HeroManager.instance.usedHeroData.ContainsKey(data.dotaMyData[i].dynamicData.ownerID + "_" + data.dotaMyData[i].tplID))
                {
                    data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData() { hp = HeroManager.instance.usedHeroData[data.dotaMyData[i].dynamicData.ownerID + "_" + data.dotaMyData[i].tplID].heroHp, mp = HeroManager.instance.usedHeroData[data.dotaMyData[i].dynamicData.ownerID + "_" + data.dotaMyData[i].tplID].heroMp };
                }
                else
                {
                    data.dotaMyData[i].dynamicData.other = new HeroDynamicData.OtherDotaData();
                }
            }

            //对方阵容数据构建
            data.dotaOppData = new List<List<HeroData>>();
            // All opponents go into one inner list at index 0.
            data.dotaOppData.Add(new List<HeroData>());
            foreach (Opp_heroes _heros in down.opp_heroes)
            {
                HeroData hd = HeroManager.instance.GetHeroDataClone(_heros.hero_id);
                hd.dynamicData = new HeroDynamicData()
                {
                    ownerID = _heros.hero_player_id,
                    tplID = _heros.hero_id,
                    grade = _heros.hero_grade,
                    star = _heros.hero_star,
                    level = _heros.hero_lv,
                    UseSkin = _heros.skinID,
                    other = new HeroDynamicData.OtherDotaData()
                    {
                        hp = _heros.hero_hp,
                        maxHp = _heros.hero_max_hp,
                        mp = _heros.hero_mp,
                    }
                };

                int k = 0;
                for (k = 0; k < _heros.hero_skills.Length; k++)
                {
                    // Reply positions start at 1, so skill position 1 fills skillLvs[0]; the skill
                    // id is what gets stored there.
                    hd.dynamicData.skillLvs[_heros.hero_skills[k].hero_skill_pos - 1] = _heros.hero_skills[k].hero_skill_id;
                }

                // At most six equipment entries are read; an entry at position 3 writes
                // equipGrades[2] and equipEnchs[2].
                for (k = 0; k < UnityEngine.Mathf.Min(_heros.hero_equips.Length, 6); k++)
                {
                    hd.dynamicData.equipGrades[_heros.hero_equips[k].hero_equip_pos - 1] = _heros.hero_equips[k].hero_equip_id;
                    hd.dynamicData.equipEnchs[_heros.hero_equips[k].hero_equip_pos - 1] = _heros.hero_equips[k].hero_ench_exp;

                    // The equipment dynamic data is rebuilt after every entry and each result is
                    // placed at its positionIndex, so the last pass reflects all entries written
                    // so far.
                    hd.dynamicData.BuildEquipDynamicData(hd).ForEach(delegate(EquipDynamicData de) {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                }

                data.dotaOppData[0].Add(hd);
            }
            data.rewards = new List<MutualDotaData.DotaReward>();
            foreach (Expedition_reward _rewards in down.expedition_reward)
            {
                data.rewards.Add(new MutualDotaData.DotaReward()
                {
                    type = _rewards.type,
                    item_id = _rewards.item_id,
                    count = _rewards.count
                });
            }
            data.factor = down.factor;
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
        }
    }
}
