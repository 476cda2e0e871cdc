/*
 * Declares the message classes for expedition, activity copy, chat, friend and guild exchanges in
 * NetProtocol, all as classes of public fields. Each class deriving from
 * Basic.Net.Protocol.Command has an empty body and carries a Cmd attribute with a numeric id, the
 * type named as its reply (typeof a Down class or array, or null), a description and a flag. Up
 * classes are never named in an attribute, while the Down classes are. Down classes nest further
 * classes and arrays, so one reply can be a tree such as EnemyPlayerInfo to PlayerTeams to
 * PlayerHero. Several classes repeat another's field shape, so changing one leaves its twins
 * different unless they change too.
 */
using Basic;
using Basic.Net.Protocol;
namespace NetProtocol
{
    /// <summary>
    /// Expedition state as a reply. No Cmd in this file names it. UpdateExpeditionDateDown repeats
    /// only its currentLevel and getRewardCount. The level and count fields are short, so they hold
    /// -32768 to 32767, and difficulty is a byte, 0 to 255.
    /// </summary>
    public class GetExpeditionDateDown
    {
        public short currentLevel;                  //当前关卡
        public short lastFinalLevel;                //上一次通关最高难度关卡
        public short remaindCount;                  //连续通关剩余次数，通关基础关卡后递减
		/// <summary>
		/// Each element has the same fields as WinPlayerList (maxHp here, heroMaxHp there), so a
		/// survivor entry from a fight result can be copied into one of these field by field. A new
		/// instance leaves this array null until it is filled.
		/// </summary>
		public UsedHeroList[] usedHeroList;      //当前关卡队伍
        public int[] levelRewardMoney;              //关卡奖励
        public short getRewardCount;                //关卡领取状态
        public byte difficulty;//服务器没有发对应的协议
    }

    public class UsedHeroList {
        public int heroTplId;                       //英雄模板ID
        public int heroHp;                          //英雄血量
        public short heroMp;                        //英雄怒气
        public int maxHp;                           //英雄最大血量
        public long owerId;//服务器返回空      //英雄所属的玩家ID
    }

    /// <summary>
    /// The reply carries only the two fields that also appear in GetExpeditionDateDown. Every other
    /// expedition field has no value in this reply.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26001, typeof(UpdateExpeditionDateDown), "更新远征关卡数据", true)]
    public class UpdateExpeditionHeroDateCmd : Basic.Net.Protocol.Command
    {
        public UpdateExpeditionHeroDateCmd()
        {
        }
    }
    public class UpdateExpeditionDateDown
    {
        public short currentLevel;                  //当前关卡
        public short getRewardCount;                //关卡领取状态
    }

    /// <summary>
    /// The reply slot is null, so no reply class is named for resetting the expedition.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26002, null, "重置远征", true)]
    public class ResetExpeditionDataCmd : Basic.Net.Protocol.Command
    {
        public ResetExpeditionDataCmd() { }
    }
   
    /// <summary>
    /// Ids jump from 26002 to 26007 here and come back to 26003 below. The number in the attribute
    /// identifies the command, not the order of declarations in the file.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26007, null, "设置远征难度", true)]
    public class SetupExpeditionDifficultyCmd : Basic.Net.Protocol.Command
    {
        public SetupExpeditionDifficultyCmd() { }
    }

    /// <summary>
    /// The request fields sit in CheckExpeditionHeroDateUp and the reply in
    /// CheckExpeditionHeroDateDown. Both carry a short level, so comparing the two matches a reply
    /// to the level that was asked for.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26003, typeof(CheckExpeditionHeroDateDown), "查看关卡英雄队伍", true)]
    public class CheckExpeditionHeroDateCmd : Basic.Net.Protocol.Command
    {
        public CheckExpeditionHeroDateCmd() { }
    }
    public class CheckExpeditionHeroDateUp
    {
        public short level;                      //关卡ID
    }
    public class CheckExpeditionHeroDateDown
    {
        public short level;                      //关卡ID
        public long playerId;                    //玩家ID *
        public short icon;                       //玩家头像
        public int playerLevel;                  //玩家等级
        public string playerName;                //玩家昵称
        /// <summary>
        /// In each EnemyHeroList, heroStar is a byte and holds only 0 to 255, while heroLevel,
        /// heroGrade and both hp fields are int.
        /// </summary>
        public EnemyHeroList[] otherHeroList;    //查看的敌方英雄队伍
        public string guildName;                 //公会名
        public int frameId;//没有返回空的数据           //玩家头像框
    }
    public class EnemyHeroList {
        public int heroTplId;                    //英雄模板ID
        public int heroLevel;                    //英雄等级
        public byte heroStar;                    //英雄星级
        public int heroGrade;
        public int heroCurrentHp;                //英雄当前血量
        public int heroMaxHp;                    //英雄最大血量
    }

    /// <summary>
    /// Its request is Expedition_FightUp and its reply Expedition_FightDown. The mercenary picked
    /// on the way up is named by owner id and mercenary id. The reply returns mercenaries as
    /// Update_heroDown entries, the same type Copy_active_fight_startDown uses.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26004, typeof(Expedition_FightDown), "发起远征战斗", true)]
    public class Expedition_FightCmd : Basic.Net.Protocol.Command
    {
        public Expedition_FightCmd() { }
    }

    /// <summary>
    /// mercenaryOwnerId and mercenaryId travel as a pair. With no constructor, both start at 0 on a
    /// new instance, like every numeric field in this file.
    /// </summary>
    public class Expedition_FightUp {
        public int[] fightHeroList;                 //战斗英雄
        public long mercenaryOwnerId;               //佣兵所属玩家Id
        public int mercenaryId;                     //佣兵Id
    }

    /// <summary>
    /// Copy_active_fight_startDown has the same three-part shape: a short factor, a reward array
    /// and an Update_heroDown array.
    /// </summary>
    public class Expedition_FightDown {
        public short factor;
        public Opp_heroes[] opp_heroes;
        public Expedition_reward[] expedition_reward;
        public Update_heroDown[] mercenaries;
    }

    /// <summary>
    /// hero_lv is a byte, so levels above 255 cannot be carried here, while hero_grade and
    /// hero_star are int. EnemyHeroList carries the same facts the other way round, with heroLevel
    /// as int and heroStar as byte, so copying between them needs casts.
    /// </summary>
    public class Opp_heroes {
        public long hero_player_id;
        public int hero_id;
        public int hero_grade;
        public int hero_star;
        public byte hero_lv;
        public int skinID;
        /// <summary>
        /// Each skill and equip names its slot through its own byte pos field, so the slot is read
        /// from that field and not from the array index.
        /// </summary>
        public Hero_skills[] hero_skills;
        public Hero_equips[] hero_equips;
        public int hero_hp;
        public int hero_max_hp;
        public int hero_mp;
    }

    public class Hero_skills {
        public byte hero_skill_pos;
        public int hero_skill_id;
    }

    public class Hero_equips {
        public byte hero_equip_pos;
        public int hero_equip_id;
        public int hero_ench_exp;
    }

    /// <summary>
    /// Carries the same three facts as GetExpeditionRewardDown (a type byte, an int id and an int
    /// count) under different names, item_id and count against itemTplId and itemNum.
    /// </summary>
    public class Expedition_reward {
        public byte type;
        public int item_id;
        public int count;
    }
    

    /// <summary>
    /// The reply slot is null. The result travels up as ExpeditionFightResultUp, and no reply class
    /// is named.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26005, null, "远征战斗结算", true)]
    public class ExpeditionFightResultCmd : Basic.Net.Protocol.Command
    {
        public ExpeditionFightResultCmd() { }
    }

    /// <summary>
    /// WinPlayerList carries hp, mp and max hp, and LostPlayerList only the template id and owner.
    /// The owner field is owerId in WinPlayerList and ownerId in LostPlayerList, so code reading
    /// both must use each name as it stands.
    /// </summary>
    public class ExpeditionFightResultUp
    {
        public short fightResult;                              //战斗结果
        public WinPlayerList[] winPlayerList;                  //我方幸存英雄列表
        public LostPlayerList[] lostPlayerList;                //挑战失败的英雄
        /// <summary>
        /// The same SpecialData type closes Copy_active_fight_overUp. GuildFightOverUp carries an
        /// array of it instead of one value.
        /// </summary>
        public SpecialData process;
    }

    public class WinPlayerList {
        public int heroTplId;                                    //幸存英雄模板ID
        public int heroHp;                                       //幸存英雄血量
        public short heroMp;                                     //幸存英雄怒气
        public int heroMaxHp;                                    //幸存英雄最大血量
        public long owerId;                                      //幸存英雄所属的玩家ID
    }

    public class LostPlayerList {
        public int heroTplId;                                    //死亡英雄模板ID
        public long ownerId;                                     //死亡英雄所属的玩家ID
    }
    

    /// <summary>
    /// The reply type is an array, so one response lists several rewards, each a type byte with an
    /// item id and a count.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26006, typeof(GetExpeditionRewardDown[]), "领取远征奖励", true)]
    public class GetExpeditionRewardCmd : Basic.Net.Protocol.Command
    {
        public GetExpeditionRewardCmd() { }
    }
    public class GetExpeditionRewardDown
    {
        public byte type;                                        // PROTO_GAME_TYPE.item等
        public int itemTplId;                                    //物品ID
        public int itemNum;                                      //物品数量
    }

    /// <summary>
    /// The reply is an array of WipeExpeditionFightResultDown entries, and each entry nests its own
    /// GetExpeditionRewardDown array. The total number of item entries is the sum across them, so
    /// two entries holding 3 and 2 items give 5.
    /// </summary>
    [Basic.Net.Protocol.Cmd(26008, typeof(WipeExpeditionFightResultDown[]), "领取扫荡物品", true)]
    public class WipeCopyExpeditionCmd : Basic.Net.Protocol.Command
    {
        public WipeCopyExpeditionCmd() { }
    }

	public class WipeExpeditionFightResultDown
    {
        public int ExpeditionCopyid;                       //远征扫荡关卡
        public GetExpeditionRewardDown[] items;            //获得的道具
    }
    
    
    /// <summary>
    /// The request Get_copy_active_dataUp selects by type_id, and the reply echoes type_id, so a
    /// reply can be matched to the activity type asked for.
    /// </summary>
    [Basic.Net.Protocol.Cmd(27000, typeof(Get_copy_active_dataDown), "拉取活动副本战斗", true)]
    public class Get_copy_active_dataCmd : Basic.Net.Protocol.Command 
    {
        public Get_copy_active_dataCmd() { }
    }
    
    public class Get_copy_active_dataUp {
        public byte type_id;                      //活动类型
    }
    /// <summary>
    /// Has exactly the same four fields as Update_copy_active_dataDown, the reply of 27001. Only
    /// the class differs, so a handler for one can read the other the same way.
    /// </summary>
    public class Get_copy_active_dataDown {
        public byte type_id;                      //活动类型
        public ActiveTurn[] activeTurn;           //玩家关卡数据
        public int remain_time;                   //剩余时间
        public short fightcount;                  //开放天数
    }
    
    [Basic.Net.Protocol.Cmd(27001, typeof(Update_copy_active_dataDown), "更新活动副本战斗", true)]
    public class Update_copy_active_dataCmd : Basic.Net.Protocol.Command 
    {
        public Update_copy_active_dataCmd() { }
    }
    public class Update_copy_active_dataDown {
        public byte type_id;                      //活动类型
        public ActiveTurn[] activeTurn;           //玩家关卡数据
        public int remain_time;                   //剩余时间
        public short fightcount;                  //开放天数
    }
    /// <summary>
    /// ActiveTurn is shared by both activity-copy data replies. Each entry pairs a copy id with a
    /// short star value.
    /// </summary>
    public class ActiveTurn {
        public int copyid;                        //拉取开启的活动副本
		public short star;                        //星级
    }
    
    /// <summary>
    /// The request Copy_active_fight_startUp names the copy, the hero ids and a mercenary by owner
    /// and id. These are the same mercenary pair the expedition fight sends, under different field
    /// names.
    /// </summary>
    [Basic.Net.Protocol.Cmd(27002, typeof(Copy_active_fight_startDown), "发起活动副本战斗", true)]
    public class Copy_active_fight_startCmd : Basic.Net.Protocol.Command 
    {
        public Copy_active_fight_startCmd() { }
    }
    
    public class Copy_active_fight_startUp {
        public int copy_id;                      //关卡ID
        public int[] heros;                      //上阵英雄列表
        public long mercenaryPlayerId;           //佣兵所属玩家ID
        public int mercenaryId;                  //佣兵ID
    }
    public class Copy_active_fight_startDown {
        public short factor;                     //战斗输赢标志位; 0表示赢了，1表示输了
        public Copy_active_fight_start_Reward[] rewards;//战斗胜利的时候才会发送这个字段
        public Update_heroDown[] mercenaries;    //佣兵信息
    }
    
    public class Copy_active_fight_start_Reward {
        public byte reward_type;                 //奖励类型
        public int reward_id;                    //奖励编号ID(如hero_id)
        public int reward_num;                   //奖励数量(hero为-1)
    }
    /// <summary>
    /// The request class is Wipe_Active_copyUp and the reply Wipe_Acitve_copyDown, each spelled as
    /// written here. The reply type is an array, so one response holds several reward groups.
    /// </summary>
    [Basic.Net.Protocol.Cmd(27005, typeof(Wipe_Acitve_copyDown[]), "wipe copys", true)]
    public class Wipe_Acitive_copyCmd : Basic.Net.Protocol.Command 
    {
        public Wipe_Acitive_copyCmd() { }
    }
    public class Wipe_Active_copyUp {
        public int turn_id;                         // 关卡ID
        /// <summary>
        /// wipe_times is a short and wipe_type a byte, so wipe_type holds only 0 to 255.
        /// </summary>
        public short wipe_times;                    //今日已扫次数/总计次数
        public byte wipe_type;                      //扫荡类型
    }
    public class Wipe_Acitve_copyDown {
        public Wipe_reward[] wipe_reward;
        public Wipe_other_reward[] wipe_other_reward;
    }
    /// <summary>
    /// Declared after 27005 but numbered 27003. The request is Copy_active_fight_overUp, and no
    /// reply class is named.
    /// </summary>
    [Basic.Net.Protocol.Cmd(27003, null, "活动副本战斗结算", true)]
    public class Copy_active_fight_overCmd : Basic.Net.Protocol.Command 
    {
        public Copy_active_fight_overCmd() { }
    }
    public class Copy_active_fight_overUp {
        public short  fight_result;                              //战斗结果   
        public SpecialData process;
    }
    
    [Basic.Net.Protocol.Cmd(27004, typeof(Get_copy_active_dayDown), "获取今天是星期几", true)]
    public class Get_copy_active_dayCmd : Basic.Net.Protocol.Command 
    {
        public Get_copy_active_dayCmd() { }
    }
	
	public class Get_copy_active_dayDown {
        public byte day;                      //星期几
    }
	
	/// <summary>
	/// The reply class Get_copy_active_number has no Down suffix, unlike the other replies. The
	/// typeof in the attribute is what ties it to this command.
	/// </summary>
	[Basic.Net.Protocol.Cmd(27006, typeof(Get_copy_active_number), "获取远古战场开启的序号", true)]
    public class Get_copy_active_numberCmd : Basic.Net.Protocol.Command 
    {
        public Get_copy_active_numberCmd() { }
    }
	
	public class Get_copy_active_number {
        public byte number;                      //远古战场序号
    }
    
    /// <summary>
    /// Sends a chat message. The request is Send_msg_updateUp, and the reply Send_msg_down has only
    /// chatTimes, the same byte that heads Get_msg_list.
    /// </summary>
    [Basic.Net.Protocol.Cmd(28001, typeof(Send_msg_down), "send msg", true)]
    public class Send_msg_updateCmd : Basic.Net.Protocol.Command 
    {
        public Send_msg_updateCmd ()
        {
        }
    }
    
    public class Send_msg_down {
        public byte chatTimes;                          //标记 玩家聊天频率检测   
    }

    /// <summary>
    /// icon is an int here but a string in Get_msgDown, and level is an int here but a short there.
    /// Values copied from an outgoing message into a received one need converting.
    /// </summary>
    public class Send_msg_updateUp {
        public byte type;                               //msg类型   
        public byte subtype;                            //系统/世界 子类区分  当类型为系统用子类区分   1普通系统 2是奖励系统 3是猜拳系统
        public long targetPlayerId;                     //目标玩家Id （私聊时决定发送消息的对象）   
        public string content;                          //聊天内容   
        public string name;                             //聊天人昵称   
        public int level;                               //聊天人等级   
        public int icon;                                //聊天人头像   
        public long fightId;                            //战报ID   
		public bool isWin;                              //胜利是否
        public long[] playerList;                       //至玩家列表不能发当is_send_list=false时收到此信息     
    }

    
    /// <summary>
    /// The reply Get_msg_list wraps a Get_msgDown array together with chatTimes. Command 28004
    /// replies with a bare Get_msgDown array, so both paths end in the same entry type.
    /// </summary>
    [Basic.Net.Protocol.Cmd(28002, typeof(Get_msg_list), "get chat msg", true)]
    public class Get_msgCmd : Basic.Net.Protocol.Command 
    {
        public Get_msgCmd()
        {
        }
    }
    
    public class Get_msgUp {
        public byte type;                               //拉取 消息类型
    }

    
    [Basic.Net.Protocol.Cmd(28004, typeof(Get_msgDown[]), "update chat msg", true)]
    public class Update_msgCmd : Basic.Net.Protocol.Command 
    {
        public Update_msgCmd() { }
    }
    
    /// <summary>
    /// Has only a type byte, and no Cmd in this file names it as a reply.
    /// </summary>
    public class Update_msg {
        public byte type;                                             // 分类
    }
    public class Get_msg_list {
        public byte chatTimes;                                        //标记 玩家聊天是否被加入黑名单   
        public Get_msgDown[] chatList;   
    }    

    /// <summary>
    /// icon is a string while icontwo is an int, and level is a short while leveltwo is an int. The
    /// paired fields cannot be assigned to each other without conversion.
    /// </summary>
    public class Get_msgDown {
        public byte type;                                          //1是世界 2是公会 3是私聊 4是系统信息
        public byte subtype;                                       //系统/世界 子类区分  当类型为系统用子类区分   1是普通系统 2是奖励系统 3是猜拳系统
        public long fromPlayerId;                                  //发送人ID
        public byte fromPlayerType;                                //发送人身份，玩家还是GM
        public long toPlayerId;                                    //接受人ID
        public string icon;                                        //聊天头像
        public string name;                                        //名称
        public string toPlayerName;                                //被私聊名称
        public short level;                                        //玩家等级
        public string content;                                     //聊天内容(战报分享是战报ID)
        public int time;                                           //聊天时间
        public byte monthCard;                                     //月卡标识，是月卡VIP为1，不是月卡为0
        public string nametwo;                                     //名称2
        public int leveltwo;                                       //2等级
        public int icontwo;                                        //2头像
        public long fightId;                                       //战报ID
        public bool isWin;                                         //胜利是否
        public int frameId;                                        //玩家头像框
    }
   
    
    [Basic.Net.Protocol.Cmd(28005, null, "close chat msg", true)]
    public class CloseChatCmd : Basic.Net.Protocol.Command
    {
        public CloseChatCmd() { }
    }
    
    [Basic.Net.Protocol.Cmd(28006, typeof(HaveNewPrivateChatDown), "Have New Private Chat", true)]
    public class HaveNewPrivateChatCmd : Basic.Net.Protocol.Command
    {
        public HaveNewPrivateChatCmd() {}
    }
    
    public class HaveNewPrivateChatDown {
        public byte  haveNewPrivateChat;//小红点是否可见
    }
    
    /// <summary>
    /// One reply carries six FriendGift lists at once. A new instance leaves every one of these
    /// arrays null, so each needs a check before it is walked.
    /// </summary>
    [Basic.Net.Protocol.Cmd(29000, typeof(GetSocialInfoDown), "上线拉取社交信息", true)]
    public class Get_Social_Info_Cmd : Basic.Net.Protocol.Command 
    {
        public Get_Social_Info_Cmd() { }
    }
    
    public class GetSocialInfoDown {
        public FriendGift[] present;             //赠送的体力玩家id列表
        public FriendGift[] presentBe;           //被赠送的体力玩家id列表
        public FriendGift[] extract;             //提取的体力玩家id列表
        public FriendGift[] abandon;             //放弃的体力玩家id列表
        public FriendGift[] claim;               //索要的体力玩家id列表
        public FriendGift[] claimBe;             //被索要的体力玩家id列表
    }

    public class FriendGift {
        public long id;                          //玩家id
        public int time;                         //月日    后四位表示日期   12月1日就是1201
        public byte type;                        //0可领取 1不可领取  为index 对应的状态
        public string nickName;                  //玩家昵称
    }

    
    /// <summary>
    /// Request and reply share friendId and type, and the reply adds nickName. The same friendId,
    /// type and nickName reply shape repeats for 29003, 29004, 29005 and 29007, each with its own
    /// type code.
    /// </summary>
    [Basic.Net.Protocol.Cmd(29001, typeof(SendToFriendsDown), "赠送好友信息", true)]
    public class Send_To_Friends_Cmd : Basic.Net.Protocol.Command 
    {
        public Send_To_Friends_Cmd() { }
    }
    
    public class SendToFriendsUp {
        public long friendId;                    //id
        public byte type;                        //0赠送
    }
    public class SendToFriendsDown {
        public long friendId;                    //id
        public byte type;                        //0赠送
        public string nickName;                  //玩家昵称
    }

    /// <summary>
    /// No Up class is declared with this command. Its reply adds an int time, as
    /// RequestFromFriendsBeDown (29006) does.
    /// </summary>
    [Basic.Net.Protocol.Cmd(29002, typeof(SendToFriendBeDown), "被赠送好友信息", true)]
    public class Send_To_Friend_Be_Cmd : Basic.Net.Protocol.Command 
    {
        public Send_To_Friend_Be_Cmd() { }
    }
    
    public class SendToFriendBeDown {
        public long friendId;                    //id
        public int time;                         //月日
        public byte type;                        //1赠送
        public string nickName;                  //玩家昵称
    }

    /// <summary>
    /// Declared before 29005, though its number is higher. The attribute id, not the file order,
    /// identifies it.
    /// </summary>
    [Basic.Net.Protocol.Cmd(29006, typeof(RequestFromFriendsBeDown), "被索要好友信息", true)]
    public class Request_From_Friends_Be_Cmd : Basic.Net.Protocol.Command 
    {
        public Request_From_Friends_Be_Cmd() { }
    }
    
    public class RequestFromFriendsBeDown {
        public long friendId;                    //id
        public int time;                         //月日
        public byte type;                        //5索要
        public string nickName;                  //玩家昵称
    }

    
    [Basic.Net.Protocol.Cmd(29005, typeof(RequestFromFriendsDown), "索要好友信息", true)]
    public class Request_From_Friends_Cmd : Basic.Net.Protocol.Command 
    {
        public Request_From_Friends_Cmd() { }
    }
    
    public class RequestFromFriendsUp {
        public long friendId;                    //id
        public byte type;                        //5,索要
    }
    public class RequestFromFriendsDown {
        public long friendId;                    //id
        public byte type;                        //5,索
        public string nickName;                  //玩家昵称
    }
    
    [Basic.Net.Protocol.Cmd(29003, typeof(ExtractFriendGiftDown), "领取好友体力", true)]
    public class Extract_Friend_Gift_Cmd : Basic.Net.Protocol.Command 
    {
        public Extract_Friend_Gift_Cmd() { }
    }
    
    public class ExtractFriendGiftUp {
        public long friendId;                    //id
        public byte type;                        //2领取,3,拒绝
    }
    public class ExtractFriendGiftDown {
        public long friendId;                    //id
        public byte type;                        //2,领取
        public string nickName;                  //玩家昵称
    }

    
    [Basic.Net.Protocol.Cmd(29004, typeof(AbandonFriendGiftDown), "拒绝好友体力", true)]
    public class Abandon_Friend_Gift_Cmd : Basic.Net.Protocol.Command 
    {
        public Abandon_Friend_Gift_Cmd() { }
    }
    
    public class AbandonFriendGiftUp {
        public long friendId;                    //id
        public byte type;                        //3,拒绝
    }
    public class AbandonFriendGiftDown {
        public long friendId;                    //id
        public byte type;                        //3,拒绝
        public string nickName;                  //玩家昵称
    }

    
    [Basic.Net.Protocol.Cmd(29007, typeof(AbandonFriendGiftClaimDown), "拒绝好友索要", true)]
    public class Abandon_Friend_Gift_Claim_Cmd : Basic.Net.Protocol.Command 
    {
        public Abandon_Friend_Gift_Claim_Cmd() { }
    }
    
    public class AbandonFriendGiftClaimUp {
        public long friendId;                    //id
        public byte type;                        //6 拒绝
    }
    public class AbandonFriendGiftClaimDown {
        public long friendId;                    //id
        public byte type;                        //6,拒绝
        public string nickName;                  //玩家昵称
    }
    
    
    
    /// <summary>
    /// The request GetFriendListUp sends FacebookInfo pairs, an int platform with a string userId.
    /// Each returned SocialInfoDown also carries a string userId beside the long playerId, so that
    /// string appears on both sides.
    /// </summary>
    [Basic.Net.Protocol.Cmd(29010, typeof(GetFriendListDown), "拉取所有好友列表", true)]
    public class Get_Friend_List_Cmd : Basic.Net.Protocol.Command 
    {
        public Get_Friend_List_Cmd() { }
    }
    
    public class GetFriendListUp {
        public byte type;                        //表明顺序或者倒叙的请求  //0 请求 1不请求
        public FacebookInfo[] facebookinfo;                     
    }

    public class FacebookInfo {
        public int platform;
        public string userId;
    }

    public class GetFriendListDown {
        public SocialInfoDown[] socialInfo;          //返回的社交列表信息
    }

    public class SocialInfoDown {
        public string userId;                    //第三方UserId
        public long playerId;                    //玩家
        public string nickName;                  //昵称
        public short icon;                       //头像
        public short closer;                     //0表示陌生好友 1表示亲密好友
        public int frameId;                      //玩家头像框
        public byte type;
    }

    //这个协议要给服务器对应的FriendId值
    [Basic.Net.Protocol.Cmd(29012, null, "通知服务端已邀请的好友", true)]
    public class Send_invited_List_Cmd : Basic.Net.Protocol.Command
    {
        public Send_invited_List_Cmd() { }
    }
    /// <summary>
    /// Has the same single field as InvitedListDown, the reply of 29011. The Cmd 29012 above it
    /// names no reply type.
    /// </summary>
    public class SendInvitedList
    {
        public InviteFacebookInfo[] invitedList;//服务器有回空的数
    }

    [Basic.Net.Protocol.Cmd(29011, typeof(InvitedListDown), "获取已邀请的好友", true)]
    public class Get_invited_List_Cmd : Basic.Net.Protocol.Command
    {
        public Get_invited_List_Cmd() { }
    }
    public class InvitedListDown
    {
        public InviteFacebookInfo[] invitedList;//服务器有回空的数
    }
    /// <summary>
    /// platform is an int as in FacebookInfo, but the string field here is userName, not userId.
    /// </summary>
    public class InviteFacebookInfo {
        public int platform;
        public string userName;
    }
    

    [Basic.Net.Protocol.Cmd(30105, null, "设置常用设置", true)]
    public class Guild_setSettingCmd : Basic.Net.Protocol.Command
    {
        public Guild_setSettingCmd() { }

    }
    

    /// <summary>
    /// The reply GetGuildSetting has no Down suffix. Its joinMode is a byte, as is agreeMode in
    /// Get_guildDown.
    /// </summary>
    [Basic.Net.Protocol.Cmd(30104, typeof(GetGuildSetting), "获取公会常用设置", true)]
    public class Guild_usedSettingCmd : Basic.Net.Protocol.Command
    {
        public Guild_usedSettingCmd() { }

    }
    
    public class GetGuildSetting 
    {
        public int guildFrameId;
        public int needLv;
        public byte joinMode;
        public string guildIcon;
    }

    /// <summary>
    /// The class declares no constructor, so C# supplies a public parameterless one, matching the
    /// empty constructors the other commands declare.
    /// </summary>
    [Basic.Net.Protocol.Cmd(30103, typeof(GetPlayerFrameList), "获取公会边框可用列表", true)]
    public class Guild_frameListCmd : Basic.Net.Protocol.Command
    {

    }
    
    [Basic.Net.Protocol.Cmd(30001, typeof(Guild_createDown), "create a guild", true)]
    public class Guild_createCmd : Basic.Net.Protocol.Command
    {
        public Guild_createCmd() { }
    }

    public class Guild_createUp {
        public string guild_name;
    }

    /// <summary>
    /// Because 0 marks the error case, any id for a created guild is non-zero, and a check against
    /// 0 separates the two outcomes.
    /// </summary>
    public class Guild_createDown {
        public long guild_id; // 0 for error
    }

    /// <summary>
    /// Apply (30002) and cancel (30003) both send only a guild_id, and neither names a reply.
    /// </summary>
    [Basic.Net.Protocol.Cmd(30002, null, "apply join guild", true)]
    public class Guild_apply_joinCmd : Basic.Net.Protocol.Command
    {
        public Guild_apply_joinCmd() { }
    }

    public class Guild_apply_joinUp {
        public long guild_id;
    }

    [Basic.Net.Protocol.Cmd(30003, null, "cancel join a guild", true)]
    public class Guild_cancel_joinCmd : Basic.Net.Protocol.Command
    {
        public Guild_cancel_joinCmd() { }
    }

    public class Guild_cancel_joinUp {
        public long guild_id;
    }

    /// <summary>
    /// 30004 and 30205 both reply with a Search_guildDown array, so a browse and a name search
    /// return entries of the same shape.
    /// </summary>
    [Basic.Net.Protocol.Cmd(30004, typeof(Search_guildDown[]), "获取公会列表", true)]
    public class Search_guildCmd : Basic.Net.Protocol.Command
    {
        public Search_guildCmd() { }
    }

    public class Search_guildDown {
        public long guild_id;

        public string guild_name;

        public int member_count;         //总是15

        public int power;
        
        public string icon;

        public int frameId;              //unity也添加这个字段

        public int needLv;               //申请该工会需要的等级

        public string notice;            //工会公告
    }

    [Basic.Net.Protocol.Cmd(30205, typeof(Search_guildDown[]), "通过公会名字搜索公会列表", true)]
    public class SearchGuildByNameCmd : Basic.Net.Protocol.Command
    {
        public SearchGuildByNameCmd() { }
    }

    [Basic.Net.Protocol.Cmd(30005, null, "make guild level up", true)]
    public class Lvup_guild_buildingCmd : Basic.Net.Protocol.Command
    {
        public Lvup_guild_buildingCmd() { }
    }

    /// <summary>
    /// sub_type has no meaning on its own and must be read together with type. Each type value has
    /// its own sub_type numbering starting at 1.
    /// </summary>
    public class Lvup_guild_buildingUp {
        public int type;     //1基地 2神坛
        public int sub_type; //1是基地等级 2是矿场 3是铁匠 4是装备商店 5是法师塔 6是集会所 / 1是科技馆等级 2是科技1（生命力） 3是科技2（耐久力） 4是科技3（物理攻击） 5是科技4（法术强度）
                             // 1是神坛等级 2是英雄技能 3是英雄经验 4是英雄神技升级 5是装备神技升级
    }

    [Basic.Net.Protocol.Cmd(30006, null, "make guild level up quickly", true)]
    public class Lvup_accCmd : Basic.Net.Protocol.Command
    {
        public Lvup_accCmd() { }
    }

    /// <summary>
    /// Uses the same type codes as Lvup_guild_buildingUp.type, but has no sub_type, so only the
    /// building as a whole is named.
    /// </summary>
    public class Lvup_accUp {
        public int type; //1基地 2神坛
    }

    [Basic.Net.Protocol.Cmd(30007, null, "quit guild", true)]
    public class Quit_guildCmd : Basic.Net.Protocol.Command
    {
        public Quit_guildCmd() { }
    }
    /// <summary>
    /// Has only a constructor taking the type byte, so C# gives it no parameterless constructor.
    /// Purpose has one member, QUIT_GUILD = 0, so new
    /// Quit_guildCmd_Up((byte)Quit_guildCmd_Up.Purpose.QUIT_GUILD) sets type to 0.
    /// </summary>
    public class Quit_guildCmd_Up
    {
        public enum Purpose : byte { QUIT_GUILD = 0 }
        public byte type;
        public Quit_guildCmd_Up(byte type)
        {
            this.type = type;
        }
    }

    [Basic.Net.Protocol.Cmd(30008, typeof(Trans_guild_ownerDown), "translate the owner to other", true)]
    public class Trans_guild_ownerCmd : Basic.Net.Protocol.Command
    {
        public Trans_guild_ownerCmd() { }
    }

    public class Trans_guild_ownerUp {
        public long player_id;
    }

    /// <summary>
    /// Holds the same kind of member data as Get_guild_memberDown under other names (playrId
    /// against player_id, playerFrame against player_frame) and has no last_login_time. Code that
    /// fills one from the other must map each field by hand.
    /// </summary>
    public class Trans_guild_ownerDown {  
        public long playrId;              
        public byte office;//服务器没有返回               
        public string name;               
        public int level;                 
        public int power;                 
        public int icon;                  
        public int vipLevel;              
        public int playerFrame;           
        public int guildActive;           
    }

    [Basic.Net.Protocol.Cmd(30009, null, "contribute to guild", true)]
    public class Guild_contributeCmd : Basic.Net.Protocol.Command
    {
        public Guild_contributeCmd() { }
    }

    public class Guild_contributeUp {
        public int diamond_count;
    }

    [Basic.Net.Protocol.Cmd(30010, typeof(Get_guildDown), "get guild information", true)]
    public class Get_guildCmd : Basic.Net.Protocol.Command
    {
        public Get_guildCmd() { }
    }

    /// <summary>
    /// The parameterless constructor leaves guild_id at 0. The second constructor sets it from
    /// guildId.
    /// </summary>
    public class Get_guildUp {
        public long guild_id;
        public Get_guildUp() { }
        public Get_guildUp(long guildId)
        {
            guild_id = guildId;
        }
    }

    public class Get_guildDown {
        public long guild_id;
        public string guild_name;
        public int member_count;
        public int res;
        public int power;
        public int rank;
        public int total_rank;
        public int win;
        public int lose;
        public string notice;
        public byte agreeMode;               // 入会模式 0自由 1审核 2等级限制
        public string icon;
        public string boos;
        public int frameId;
        public int active;
    }

    [Basic.Net.Protocol.Cmd(30011, typeof(Update_player_guildDown), "get player informaiton in guild", true)]
    public class Update_player_guildCmd : Basic.Net.Protocol.Command
    {
        public Update_player_guildCmd() { }
    }

    public class Update_player_guildDown {
        public long guild_id;
        public int office;
        public int contribute;
        public int point;
        public int rob_point;
    }

    [Basic.Net.Protocol.Cmd(30012, null, "pulibsh notice in guild", true)]
    public class Publish_guild_noticeCmd : Basic.Net.Protocol.Command
    {
        public Publish_guild_noticeCmd() { }
    }

    public class Publish_guild_noticeUp {
        public string notice;
    }

    [Basic.Net.Protocol.Cmd(30013, typeof(Get_guild_memberDown[]), "get members of guild", true)]
    public class Get_guild_memberCmd : Basic.Net.Protocol.Command
    {
        public Get_guild_memberCmd() { }
    }

    /// <summary>
    /// Has only a parameterless constructor, so callers set guild_id after creating it, unlike
    /// Get_guildUp, which can take the id in its constructor.
    /// </summary>
    public class Get_guild_memberUp {
        public long guild_id;
        public Get_guild_memberUp() { }
    }

    public class Get_guild_memberDown {
        /// <summary>
        /// office is a byte here but an int in Update_player_guildDown. Copying from that class
        /// needs a cast, and a value above 255 would not fit.
        /// </summary>
        public byte office;
        public long player_id;
        public string player_name;
        public int player_lv;
        public int player_power;
        public int player_icon;
        public int player_vip;
        public int player_frame;
        public int guild_active;
        public long last_login_time;
    }

    [Basic.Net.Protocol.Cmd(30014, null, "delete guild member", true)]
    public class Delete_guild_memberCmd : Basic.Net.Protocol.Command
    {
        public Delete_guild_memberCmd() { }
    }

    public class Delete_guild_memberUp {
        public long player_id;
    }

    [Basic.Net.Protocol.Cmd(30015, null, "add guild member", true)]
    public class Add_guild_memberCmd : Basic.Net.Protocol.Command
    {
        public Add_guild_memberCmd() { }
    }

    public class Add_guild_memberUp {
        public long player_id;
    }

    [Basic.Net.Protocol.Cmd(30016, null, "set guild manager", true)]
    public class Set_guild_managerCmd : Basic.Net.Protocol.Command
    {
        public Set_guild_managerCmd() { }
    }

    public class Set_guild_managerUp {
        public long player_id;
    }

    [Basic.Net.Protocol.Cmd(30017, null, "cancel guild manager", true)]
    public class Cancel_guild_managerCmd : Basic.Net.Protocol.Command
    {
        public Cancel_guild_managerCmd() { }
    }

    public class Cancel_guild_managerUp {
        public long player_id;
    }

    [Basic.Net.Protocol.Cmd(30018, null, "vote tech attr to lv up", true)]
    public class Vote_tech_attrCmd : Basic.Net.Protocol.Command
    {
        public Vote_tech_attrCmd() { }
    }

    public class Vote_tech_attrUp {
        public int attr;
    }

    /// <summary>
    /// The description text matches that of 30018. Only the id and the class name tell the two
    /// commands apart, and the same holds for 30024 and 30025 below.
    /// </summary>
    [Basic.Net.Protocol.Cmd(30019, null, "vote tech attr to lv up", true)]
    public class Cancel_lvup_tech_attrCmd : Basic.Net.Protocol.Command
    {
        public Cancel_lvup_tech_attrCmd() { }
    }

    public class Cancel_lvup_tech_attrUp {
        public int attr;
    }


    [Basic.Net.Protocol.Cmd(30020, null, "buy in guild shop", true)]
    public class Buy_guild_goodsCmd : Basic.Net.Protocol.Command
    {
        public Buy_guild_goodsCmd() { }
    }

    public class Buy_guild_goodsUp {
        public int goods_id;
    }

    [Basic.Net.Protocol.Cmd(30024, typeof(Get_applied_guildsDown[]), "get guild ids the player applying", true)]
    public class Get_applied_guildsCmd : Basic.Net.Protocol.Command
    {
        public Get_applied_guildsCmd() { }
    }

    public class Get_applied_guildsDown {
        public long guild_id;
    }

    [Basic.Net.Protocol.Cmd(30025, typeof(Get_applied_memberDowm), "get guild ids the player applying", true)]
    public class Get_applied_memberCmd : Basic.Net.Protocol.Command
    {
        public Get_applied_memberCmd() { }
    }

    public class AppliedMemberInfo {
        public long player_id;
        public string player_name;
        public int player_lv;
        public int player_power;
    }

    public class Get_applied_memberDowm 
    {
        public AppliedMemberInfo[] memberInfos;
        public byte applyStep;
    }

    [Basic.Net.Protocol.Cmd(30026, null, "refusal guild member", true)]
    public class Refusal_guild_memberCmd : Basic.Net.Protocol.Command
    {
        public Refusal_guild_memberCmd() { }
    }

    public class Refusal_guild_memberUp {
        public long[] player_id;    //0就表示全部拒绝
    }

    [Basic.Net.Protocol.Cmd(30027, typeof(Guild_player_infoDown), "GUILD_PLAYER_INFO", true)]
    public class Guild_player_infoCmd : Basic.Net.Protocol.Command
    {
        public Guild_player_infoCmd() { }//先拿slot再拿info!!
    }

    public class Guild_player_infoUp
    {
        public long player_id;
        public byte type;
    }

    public class Guild_player_infoDown
    {
        public short icon;
        public int power;
        public byte office;
        public int frameId;
        public GuildMercenaryTeam[] teams;
        /// <summary>
        /// When an instance is built through its constructor, these three start at 1, an empty
        /// string and 1. A reply that leaves them unset still reads as those values and not as 0 or
        /// null.
        /// </summary>
        public long id = 1;//服务器没有返回
        public string nickname = string.Empty;//服务器没有返回
        public int level = 1;//服务器没有返回
    }
    /// <summary>
    /// Each team groups GuildMercenary entries under a byte teamId. In each entry, grade and star
    /// are bytes, so they hold 0 to 255, while level and queue are int.
    /// </summary>
    public class GuildMercenaryTeam
    {
        public byte teamId;
        public GuildMercenary[] heros;
    }
    public class GuildMercenary
    {
        public int petId;
        public byte grade;
        public int level;
        public byte star;
        public int queue;
    }

    [Basic.Net.Protocol.Cmd(30030, typeof(Guild_fight_infoDown), "GUILD_fight_INFO", true)]
    public class Guild_fight_infoCmd : Basic.Net.Protocol.Command
    {
        public Guild_fight_infoCmd() { }//先拿slot再拿info!!
    }

    public class Guild_fight_infoUp
    {
        public byte page;   // 0 是我方参战玩家, 1 是敌方参战玩家
    }

    public class Guild_fight_infoDown
    {           
        public byte type;                      // 0未开始,1准备,2战斗,4等待, 5是打完结果信息 6是胜者为王
        public long fightStartTime;            // 下次战斗时间
        public long endTime;                   // 是结束公会战时间
        public byte rewardsIndex;              // 以领取的奖励序号
        public int rewardsRemain;              // 剩余多少次 
        public short rank;                     // 排名
        /// <summary>
        /// Walking this reply means three levels of arrays: groups tagged by their own type, then
        /// EnemyPlayerInfo players, then PlayerTeams with PlayerHero entries. Any level may be null
        /// on a new instance.
        /// </summary>
        public promoteEnemyPlayerInfo[] enemyPlayerInfo; // 页面不同类别信息
    }

    public class promoteEnemyPlayerInfo//服务器没有返回promoteEnemyPlayerInfo
    {
        public byte type;                      // 0 我方 1 敌方
        public EnemyPlayerInfo[] enemyPlayerInfo; 
    }

    

    public class EnemyPlayerInfo//服务器没有返回EnemyPlayerInfo
    {
        public byte addReason;  //是不足20级，回复0可以参加远征，1不足20级，2可不足可加入
        public byte canFight;   // 是否可以被攻打 1可以 0不可以
        public int power;  //没有需求去掉服务器就不返回
        public int point;        // 积分  
        public int buff;         // 增加的buff   
        public long playerId;    // 玩家ID
        public short icon;       // 玩家Icon
        public int level;        // 玩家等级 
        public string nickname;  // 玩家昵称  
        public string guildName; // 公会名称
        public byte office;      // 职位
        public int frameId;
        
        public PlayerTeams[] teams;
    }

    public class PlayerTeams
    {
        public byte teamId;
        /// <summary>
        /// This power belongs to one team, separate from the power field on EnemyPlayerInfo that
        /// holds the player.
        /// </summary>
        public int power;
        public PlayerHero[] heros;
    }

    /// <summary>
    /// Uses snake_case names (cfg_id, hp_limit) unlike EnemyHeroList's heroCurrentHp and heroMaxHp,
    /// so the two classes cannot be copied into each other by name.
    /// </summary>
    public class PlayerHero
    {
        public int cfg_id;    // 配置表ID
        public int level;     // 等级   
        public byte star;     // 星级          
        public int color;     // 品级                
        public int hp;        // 当前HP       
        public int hp_limit;  // HP上线    
    }
    

    /// <summary>
    /// Its last attribute argument is false, the only Cmd in this file without true there, and it
    /// names no reply type.
    /// </summary>
    [Basic.Net.Protocol.Cmd(30031, null, "Guild_fight_offensive", false)]
    public class Guild_fight_offensiveCmd : Basic.Net.Protocol.Command
    {
        public Guild_fight_offensiveCmd() { }
    }

    public class Guild_fight_offensiveUp {
        public long playerId;    // 玩家 Id
    }

    [Basic.Net.Protocol.Cmd(30032, typeof(GuildFightOverDown), "公会战打完", true)]
    public class GuildFightOverCmd : Basic.Net.Protocol.Command
    {
        public GuildFightOverCmd() { }
    }

    /// <summary>
    /// Carries one GuildFightOverItem per round, each tagged by a byte round, so at most 256
    /// distinct round numbers fit. It also carries a SpecialData array and raw video bytes, where
    /// the expedition and activity results send a single process.
    /// </summary>
    public class GuildFightOverUp
    {
        public GuildFightOverItem[] items;
        public SpecialData[] process;
        public byte[] video;
    }

    public class GuildFightOverItem//服务器没有返回GuildFightOverItem
    {
        public byte round;  // 第几回
        public short fightResult; // 0是胜利１是失败
        public GuildFightWinPlayerList[] winPlayerList; // 赢家
        public GuildFightLostPlayerList[] lostPlayerList; // 输家
    }

    /// <summary>
    /// Has the heroTplId, heroHp, heroMp and heroMaxHp fields of WinPlayerList but no owerId, so
    /// the owner of a surviving hero is not carried here.
    /// </summary>
    public class GuildFightWinPlayerList {
        public int heroTplId;  // PROTO_GAME_TYPE.英雄模板ID
        public int heroHp;     // PROTO_GAME_TYPE.英雄血量
        public short heroMp;   // PROTO_GAME_TYPE.英雄怒气
        public int heroMaxHp;  // PROTO_GAME_TYPE.英雄最大血量
    }

    public class GuildFightLostPlayerList {
        public int heroTplId;  // PROTO_GAME_TYPE.英雄模板ID
    }





}
