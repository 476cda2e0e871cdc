/*
 * PlayerData is paired with command 13001 and holds the player's ids, currencies, counters and
 * settings. Its playerShowExp property reads the current player through PlayerManager.me and the
 * level-up table through PlayerManager.instance. Both must therefore be set up before the property
 * is read.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class PlayerData
    {
        /// 玩家ID
        public long playerId = 1;
        /// 玩家名字
        public string playerName;
        /// 玩家等级
        public int playerLevel = 1;
        /// 玩家经验
        public int playerExp;
        /// 玩家铜钱
        public int playerCoin;
        /// 玩家钻石
        public int playerDiamond;
        /// vip等级
        public byte playerVipLevel;
        /// 体力
        public int playerPhysicalStrength;
        /// 最大体力
        public int playerMaxPhysicalStrength;
        /// 玩家状态
        public short status;
        /// 竞技币
        public int playerPVPPoints;
        /// 探索点
        public int playerExpeditionPoints;
        /// 公会贡献
        public int playerContribute;
        /// 玩家图标
        public int playerIcon;
        /// 玩家边框
        public int playerIconFrame;
        /// 体力兑换剩余次数
        public short playerexchangePs;
        /// 铜钱兑换剩余次数
        public short playerexchangeCoin;
        /// 玩家的vip经验
        public int playerVIPExp;
        /// 是否改过名字
        public byte hadMotifyName;
        /// 玩家是否关闭推送
        public byte jpushFlag;
        /// 玩家的vip月卡时间
        public int vipTime;
        /// 玩家客户端ip
        public string clientIp;
        /// 语言
        public short playerLanguage;
        /// 玩家其他图标列表
        public int[] otherPlayerIcons;

	    /// <summary>
	    /// Returns the experience within the current level. At level 1 or below it is the raw
	    /// total; otherwise it is the total minus the exp field of GetPlayerLevelUpData(playerLevel
	    /// - 1).
	    /// </summary>
	    public int playerShowExp
	    {
	        get
	        {
	            // The level and exp come from PlayerManager.me, while the table key below uses
	            // this object's own playerLevel.
	            if(PlayerManager.me.playerLevel <= 1)
	            {
	                return PlayerManager.me.playerExp;
	            }
	            else
	            {
                    // Example: exp 500 at level 3, with a level-2 table exp of 300, gives 200; the
                    // difference is cast to int.
                    return (int)(PlayerManager.me.playerExp - PlayerManager.instance.GetPlayerLevelUpData(playerLevel - 1).exp);
	            }
	        }
	    }
    }
    [Cmd(13001, typeof(PlayerData), "拉取玩家信息", true)]
    public class GetPlayerInfoCmd : Command
    {
        public GetPlayerInfoCmd()
        {
        }
    }
}
