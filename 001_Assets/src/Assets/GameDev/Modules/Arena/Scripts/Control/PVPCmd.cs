/*
 * Commands for the arena PVP flow. EnterPVPFightCmd takes a hero id list and an opponent id from
 * the notification body and sends a battle request. On a zero error code it builds the battle data
 * from the reply: both players' names, icons, frames and levels, the player's heroes by id, and
 * the opponent's heroes with their skills and equipment filled in. It then adds the battle module
 * with that data. EnterPVPRePlayCmd turns a byte array into replay data and asks for the replay
 * panel, and PVPCmd passes each PVP note to one method of the PVP proxy.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using System.Collections.Generic;
using System;

//开始pvp战斗(单独pvp竞技场)
public class EnterPVPFightCmd : SimpleCommand {
    const int ExpId = 12;
    /// <summary>
    /// Set in Execute and read by the reply handler, which then clears it. A second Execute before
    /// the reply arrives replaces it.
    /// </summary>
    List<int> _myTeam;
    public override void Execute(INotification notification) {
        Log.Debug("EnterPVPFightCmd");
        // Body must be an object[] with the hero id list at index 0 and a boxed long opponent id
        // at index 1. A null or empty list only logs.
        _myTeam = (notification.Body as object[])[0] as List<int>;
        if (_myTeam != null && _myTeam.Count > 0) {
            // The listener is added before sending. The handler removes it on its first call
            // whatever the error code, so each Execute handles one reply.
            ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<Request_pvp_battleDown>>(PtCode.Request_pvp_battle, _OnEnterFightComplete);
            ProtocolManager.Send(PtCode.Request_pvp_battle, new Request_pvp_battleUp() { opp_player_id = (long)((notification.Body as object[])[1]), fightHeroList = _myTeam.ToArray() });
        } else {
            Log.Debug("Error: Enter expedition error!");
        }
    }

    void _OnEnterFightComplete(int errCode, Request_pvp_battleDown request_pvp_battleDown) {
        ProtocolManager.RemoveListener<Basic.Net.Protocol.PtAction<Request_pvp_battleDown>>(PtCode.Request_pvp_battle, _OnEnterFightComplete);
        if (errCode == 0) {
            var pvpDotaData = new MutualDotaData();
            pvpDotaData.isSimulation = false;
            pvpDotaData.type = DotaType.PVP;
            pvpDotaData.id = 0;
            pvpDotaData.bgs = new string[] { "3005" };
            // Each hero id in the team becomes that hero from the hero manager, in team order.
            pvpDotaData.dotaMyData = _myTeam.ConvertAll((id) => HeroManager.instance.GetHeroByPetid(id));
            pvpDotaData.playerName1 = request_pvp_battleDown.playerName1;
            pvpDotaData.playerName2 = request_pvp_battleDown.playerName2;
            pvpDotaData.playerIcon1 = request_pvp_battleDown.playerIcon1;
            pvpDotaData.playerIcon2 = request_pvp_battleDown.playerIcon2;
            pvpDotaData.playerFrame1 = request_pvp_battleDown.playerFrame1;
            pvpDotaData.playerFrame2 = request_pvp_battleDown.playerFrame2;
            pvpDotaData.playerlevel1 = request_pvp_battleDown.playerLevel1;
            pvpDotaData.playerlevel2 = request_pvp_battleDown.playerLevel2;
            // A list of lists, and every opponent hero goes into the one inner list at index 0.
            pvpDotaData.dotaOppData = new List<List<HeroData>>();
            pvpDotaData.dotaOppData.Add(new List<HeroData>());
            foreach (var hero in request_pvp_battleDown.opp_heroes) {
                var heroData = HeroManager.instance.GetHeroDataClone(hero.hero_id);
                // Dynamic data is replaced whole for each hero, then its skill and equip slots are
                // filled by position.
                heroData.dynamicData = new HeroDynamicData() {
                    ownerID = request_pvp_battleDown.opp_player_id,
                    tplID = hero.hero_id,
                    grade = hero.hero_grade,
                    star = hero.hero_star,
                    level = hero.hero_lv,
                    UseSkin = hero.skinID,
                };
                for (int i = 0; i < hero.hero_skills.Length; i++) {
                    // Skill positions are 1-based: a hero_skill_pos of 1 fills index 0.
                    heroData.dynamicData.skillLvs[(int)hero.hero_skills[i].hero_skill_pos - 1] = hero.hero_skills[i].hero_skill_id;
                }
                // At most the first six equips are read. A position outside 1 to 6 is logged and
                // skipped. For example, a position of 6 fills index 5.
                for (int i = 0; i < Mathf.Min(hero.hero_equips.Length, 6); i++) {
                    if (hero.hero_equips[i].hero_equip_pos > 0 && hero.hero_equips[i].hero_equip_pos <= 6) {
                        heroData.dynamicData.equipGrades[hero.hero_equips[i].hero_equip_pos - 1] = hero.hero_equips[i].hero_equip_id;
                        heroData.dynamicData.equipEnchs[hero.hero_equips[i].hero_equip_pos - 1] = hero.hero_equips[i].hero_ench_lv;
                        // Rebuilt after each equip slot is written. positionIndex picks which
                        // equip receives each built entry.
                        heroData.dynamicData.BuildEquipDynamicData(heroData).ForEach(de => heroData.equips[de.positionIndex].dynamicData = de);
                    } else {
                        Log.Error("[EnterPVPFightCmd:_OnEnterFightComplete] equip pos error");
                    }
                }
                pvpDotaData.dotaOppData[0].Add(heroData);
            }
            pvpDotaData.rewards = new List<MutualDotaData.DotaReward>();
            // addExp from the reply becomes the only reward entry, under item id ExpId.
            pvpDotaData.rewards.Add(new MutualDotaData.DotaReward() { count = request_pvp_battleDown.addExp, type = DropType.ItemType, item_id = ExpId });
            pvpDotaData.factor = request_pvp_battleDown.factor;
            // Only on success. On an error code no module is added, but the team is still cleared.
            ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), pvpDotaData);
        }
        _myTeam = null;
    }
}

//进入pvp回放
public class EnterPVPRePlayCmd : SimpleCommand {
    public override void Execute(INotification notification) {
        Log.Debug("EnterPVPRePlayCmd");
        // Cast with as, so any other body type passes null to the replay builder.
        var bs = notification.Body as byte[];
        var data = DotaProxy.BuildReplayMutualDotaData(bs, true);
        SendNotification(ChatNotes.SHOW_FIGHT_REPLAY_PANEL, data);
    }
}
public class ExitPVPFightCmd : SimpleCommand {
    public override void Execute(INotification notification) {
        Log.Debug("PVP战斗结束");
    }
}

//PVP相关命令
public class PVPCmd : SimpleCommand {
    /// <summary>
    /// In the share case, a Type of "2" (the World value) shares to the world, and any other number
    /// shares to the guild.
    /// </summary>
    public enum ShareType {
        Guild = 1,
        World = 2
    }
    public static string NAME = "PVPCmd";
    public override void Execute(INotification notification) {
        // Retrieved for every note, and each case calls into it.
        PVPProxy pvpProxy = Facade.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        switch (notification.Name) {
            //场景加载成功，显示pvp及信息
            case PVPNote.UPDATE_PVP_PANEL: {
                    pvpProxy.GetPVPInfo();
                    break;
                }
            //发送pvp玩家匹配请求，获取对手信息
            case PVPNote.CHALLENGE_PLAYER: {
                    pvpProxy.ChallengePlayer();
                    break;
                }
            case PVPNote.CHECK_CHALLENGE_TIME: {
                    pvpProxy.CheckPVPChallengeTime();
                    break;
                }
            //充值次数
            case NotificationNoteName.PVP_TIME_RECHARGE: {
                    pvpProxy.SendEnsureRecharge();
                    break;
                }
            case PVPNote.GET_PVP_RECORD_PANEL_INFO: {
                    pvpProxy.GetPVPRecordInfo();
                    break;
                }
            case PVPNote.REQUEST_PVP_RECORD: {
                    // Body must be a boxed long, or the cast throws.
                    pvpProxy.RequestPVPRecord((long)notification.Body);
                    break;
                }
            case PVPNote.RESET_PVP_DATA: {
                    pvpProxy.ResetPVP();
                    break;
                }
            case PVPNote.SHARE_PVP_RECORD: {
                    // int.Parse throws if Type is null or not a number.
                    if (int.Parse(notification.Type) == 2) {
                        pvpProxy.ShareWorldPVPRecord((long)notification.Body);
                    } else {
                        pvpProxy.ShareGuildPVPRecord((long)notification.Body);
                    }
                    break;
                }
            default:
                break;
        }
    }
}
