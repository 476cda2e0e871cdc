/*
 * Bodies and [Cmd] classes of the login flow: server list, recording the entered server, platform
 * login, reconnect, being taken off line and server tips. The server-list command has showError
 * true; reconnect, the entered-server record, off line and tips pass false.
 */
using System;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class Get_server_listUp
    {
        public string platform;
        public long accId;
        public string accName;
        /// <summary>
        /// The request's curTime is an int, while serverTime in the reply is a long.
        /// </summary>
        public int curTime;
        public string md5Tick;
        public string token;
        public VersionType versionType;
        public string clientVersion;
        public string channelId;
        public int loginWay;
        public short channelLabel;
    }

    public class ServerList
    {
        public short serverNo;
        public string serverName;
        public byte status;
        public string serverIp;
        public int serverPort;
    }

    public class BindAccountInfo
    {
        public byte type;
        public string account;
    }

    public class Get_server_listDown
    {
        public string userId;
        public long platformId;
        public string gameTick;
        public long serverTime;
        public BindAccountInfo[] bindAccountInfo;
        public ServerList[] serverList;
        /// <summary>
        /// Server numbers are short here, as in ServerList.serverNo and
        /// Send_enter_server_listUp.serverNo, so they compare without conversion.
        /// </summary>
        public short[] hadLoginServerList;
        public string notice;
    }

    [Cmd(65000, typeof(Get_server_listDown), "get server list", true)]
    public class Get_server_listCmd : Command
    {
        public Get_server_listCmd() { }
    }

    public class Send_enter_server_listUp
    {
        public long platformId;
        public string userId;
        public short serverNo;
    }

    /// <summary>
    /// Id 65002 is also UpId.GetEnterServerList in ProtocolIds.cs; with a null reply type, callers
    /// read no body back.
    /// </summary>
    [Cmd(65002, null, "record the entered server", false)]
    public class Send_enter_server_listCmd : Command
    {
        public Send_enter_server_listCmd() { }
    }

    public class PlatformLoginUp
    {
        public short sn;
        public long gameId;
        public long time;
        public string platformAccount;
        public string ticket;
        public int loginWay;
    }

    // the role list of 10002 read as an array of its roles
    public class PlayerBaseData : RoleInfo
    {
    }

    public class ReconnectUp
    {
        public short sn;
        public long playerId;
        public long gameId;
        public int loginWay;
        public string accName;
        public string ticket;
        public BindAccountInfo[] bindAccountInfo;
        public string UserName;
        public string FromDevice;
    }

    [Cmd(10001, null, "reconnect", false)]
    public class ReconnectCmd : Command
    {
        public ReconnectCmd() { }
    }

    public class LogOutData
    {
        public int reason;
    }

    /// <summary>
    /// 10007 matches ProtocolConfig.Code.OFF_LINE_COMMAND; the reply carries only a reason code.
    /// </summary>
    [Cmd(10007, typeof(LogOutData), "kicked off line", false)]
    public class OffLineCmd : Command
    {
        public OffLineCmd() { }
    }

    public class ShowServerTipsDown
    {
        public string tips;
    }

    /// <summary>
    /// 65001 matches ProtocolConfig.Code.SHOW_SERVER_TIPS.
    /// </summary>
    [Cmd(65001, typeof(ShowServerTipsDown), "server tips", false)]
    public class ShowServerTipsCmd : Command
    {
        public ShowServerTipsCmd() { }
    }
}
