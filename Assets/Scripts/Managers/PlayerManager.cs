/*
 * Holds the logged-in player's data and applies the server's full and partial updates to it. Full
 * info replaces player, while long and string updates write single PlayerData fields chosen by
 * index through reflection. Each update raises UPDATE_PLAYER; module lists raise SHOW_HIDE_MODULE.
 * Feature unlock levels come from the open-limit table, with built-in fallbacks. BeginEnterGame
 * and EndEnterGame bracket entry, and only after entry does a level rise show the level-up panel.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

public class PlayerManager : IManager
{
    public const string UPDATE_PLAYER = "UPDATE_PLAYER";
    public const string SHOW_HIDE_MODULE = "SHOW_HIDE_MODULE";

    private static PlayerManager _instance = new PlayerManager();
    public static PlayerManager instance { get { return _instance; } }
    /// <summary>
    /// Shortcut to the current player object; it changes identity whenever a full info reply or
    /// Clear replaces player.
    /// </summary>
    public static PlayerData me { get { return _instance.player; } }

    public PlayerData player = new PlayerData();
    /// <summary>
    /// The id given to BeginEnterGame is preferred, so the id is known before the first full info
    /// reply arrives.
    /// </summary>
    public long playerId { get { return _playerId != 0 ? _playerId : player.playerId; } }
    private long _playerId;
    public bool isEnter;
    public bool isRegister;
    public bool lotteryTag;
    public bool activityTag;
    public bool isNeedForceToModifyTeamName;
    public bool isNeedForceToModifyGuildName;
    public int[] updateModuleArray = new int[0];
    public int[] vipRewardHasGetInfos = new int[0];

    // levels at which features open (rows of the open-limit table by id; the defaults when a row is missing)
    public int showGuildLevel { get { return _OpenLevel("guild", 13); } }
    /// <summary>
    /// Each of these reads the table again on every access.
    /// </summary>
    public int showShopLevel { get { return _OpenLevel("shop", 8); } }
    public int showGuildExpeditionLevel { get { return _OpenLevel("guild_expedition", 20); } }
    public int showActivityBattleLevel { get { return _OpenLevel("activity_battle", 10); } }
    public int showPvPLevel { get { return _OpenLevel("pvp", 12); } }
    public int showEnchantingLevel { get { return _OpenLevel("enchanting", 16); } }
    public int showExpeditionLevel { get { return _OpenLevel("expedition", 18); } }
    public int showTreasureLevel { get { return _OpenLevel("treasure", 25); } }
    public int showRecommandHero { get { return _OpenLevel("recommand_hero", 6); } }
    public int worldChatLevel { get { return _OpenLevel("world_chat", 5); } }
    // vip levels
    public int showHideShopVipLevel { get { return _OpenLevel("hide_shop_vip", 4); } }
    public int showBlackShopVipLevel { get { return _OpenLevel("black_shop_vip", 7); } }
    public int showSoulBoxVipLevel { get { return _OpenLevel("soul_box_vip", 11); } }
    public int buySoulBoxVipLevel { get { return _OpenLevel("buy_soul_box_vip", 11); } }

    private bool _inited;

    private PlayerManager() { }

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<PlayerData>>(13001, _OnGetPlayerInfo);
        ProtocolManager.AddListener<PtAction<UpdatePlayerDate_L>>(13018, _OnUpdateLong);
        ProtocolManager.AddListener<PtAction<UpdatePlayerDate_S>>(13019, _OnUpdateString);
        ProtocolManager.AddListener<PtAction<int[]>>(13020, _OnUpdateModules);
        ProtocolManager.AddListener<PtAction<Get_Vip_Reward_InfosDown>>(13118, _OnVipRewardInfos);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<PlayerData>>(13001, _OnGetPlayerInfo);
        ProtocolManager.RemoveListener<PtAction<UpdatePlayerDate_L>>(13018, _OnUpdateLong);
        ProtocolManager.RemoveListener<PtAction<UpdatePlayerDate_S>>(13019, _OnUpdateString);
        ProtocolManager.RemoveListener<PtAction<int[]>>(13020, _OnUpdateModules);
        ProtocolManager.RemoveListener<PtAction<Get_Vip_Reward_InfosDown>>(13118, _OnVipRewardInfos);
        _inited = false;
        player = new PlayerData();
        _playerId = 0;
        isEnter = false;
        isRegister = false;
        lotteryTag = false;
        activityTag = false;
        isNeedForceToModifyTeamName = false;
        isNeedForceToModifyGuildName = false;
        updateModuleArray = new int[0];
        vipRewardHasGetInfos = new int[0];
    }

    /// <summary>
    /// Call before entering and EndEnterGame after; between the two, level rises do not show the
    /// level-up panel.
    /// </summary>
    public void BeginEnterGame(long id)
    {
        _playerId = id;
        isEnter = false;
    }

    public void EndEnterGame()
    {
        isEnter = true;
    }

    public PlayerLevelUpTplItem GetPlayerLevelUpData()
    {
        return GetPlayerLevelUpData(player.playerLevel);
    }

    public PlayerLevelUpTplItem GetPlayerLevelUpData(int level)
    {
        var items = TPLManager.instance.playerLevelUpTplItems;
        if (items == null || items.Length == 0) return null;
        var item = Array.Find(items, it => it.level == level);
        // Out-of-range levels clamp to the table ends. With rows for levels 1 to 60, level 0 gets
        // row 1 and level 75 gets row 60. Any unmatched level at or above the first row's level
        // gets the last row.
        return item ?? (level < items[0].level ? items[0] : items[items.Length - 1]);
    }

    public LimitFunctionTplItem GetOpenLimitFunction(int level, LimitType type)
    {
        var items = TPLManager.instance.openLimitTplItems;
        if (items == null) return null;
        // Matches only a row of that type, with that exact open level, that is flagged to show its
        // opening.
        return Array.Find(items, it => it.type == (int)type && it.openlevel == level && it.canShowFunctionOpen != 0);
    }

    public string GetSelfIp()
    {
        // The server-reported address wins. Otherwise the first IPv4 address of the local host is
        // used, and any lookup error or an empty result gives the loopback address.
        if (!string.IsNullOrEmpty(player.clientIp)) return player.clientIp;
        try
        {
            foreach (var address in Dns.GetHostAddresses(Dns.GetHostName()))
                if (address.AddressFamily == AddressFamily.InterNetwork) return address.ToString();
        }
        catch (Exception) { }
        return "127.0.0.1";
    }

    /// <summary>
    /// Looks up the open-limit row by its string id and returns its open level, or the fallback
    /// when the table or row is missing.
    /// </summary>
    private int _OpenLevel(string id, int fallback)
    {
        var items = TPLManager.instance.openLimitTplItems;
        if (items != null)
        {
            var row = Array.Find(items, it => it.id == id);
            if (row != null) return row.openlevel;
        }
        return fallback;
    }

    private void _OnGetPlayerInfo(int errCode, PlayerData down = null)
    {
        if (errCode != 0 || down == null) return;
        player = down;
        // The reply's id replaces any id set by BeginEnterGame.
        _playerId = down.playerId;
        EventManager.instance.DispatchEvent(this, UPDATE_PLAYER);
    }

    // key = index of the PlayerData public field (declaration order) that the value updates
    private void _OnUpdateLong(int errCode, UpdatePlayerDate_L down = null)
    {
        if (errCode != 0 || down == null || down.singleDate == null) return;
        // The level is captured before the fields are written, so a rise can be detected
        // afterwards.
        int preLevel = player.playerLevel;
        foreach (var d in down.singleDate) _SetField(d.key, d.value);
        EventManager.instance.DispatchEvent(this, UPDATE_PLAYER);
        // a reply that raises the level shows the level-up screen (the stamina manager has taken the update first)
        if (isEnter && player.playerLevel > preLevel)
            Pool.GetUI<PlayerLevelUpPanel>(ResConfig.PLAYER_LEVELUP_PANEL).UpdatePlayerLevelUpPanel(preLevel, player.playerLevel);
    }

    private void _OnUpdateString(int errCode, UpdatePlayerDate_S down = null)
    {
        if (errCode != 0 || down == null || down.singleDate == null) return;
        foreach (var d in down.singleDate) _SetField(d.key, d.value);
        EventManager.instance.DispatchEvent(this, UPDATE_PLAYER);
    }

    private void _OnUpdateModules(int errCode, int[] down = null)
    {
        if (errCode != 0 || down == null) return;
        updateModuleArray = down;
        EventManager.instance.DispatchEvent(this, SHOW_HIDE_MODULE);
    }

    // the VIP levels whose gift the player has bought
    private void _OnVipRewardInfos(int errCode, Get_Vip_Reward_InfosDown down = null)
    {
        if (errCode != 0 || down == null || down.vipRewardGetInfos == null) return;
        // Each entry is cast to int; a reply with a null list leaves the previous array in place.
        vipRewardHasGetInfos = Array.ConvertAll(down.vipRewardGetInfos, b => (int)b);
    }

    private void _SetField(int key, object value)
    {
        // The key indexes the array returned by GetFields; keys below zero or past its end are
        // ignored.
        var fields = typeof(PlayerData).GetFields(BindingFlags.Public | BindingFlags.Instance);
        if (key < 0 || key >= fields.Length) return;
        var f = fields[key];
        try
        {
            // String fields take Convert.ToString of the value, and primitive fields take
            // Convert.ChangeType, so a long 35 sent for an int field becomes 35. Other field types
            // are left unchanged. A failed conversion is swallowed, so the field keeps its old
            // value.
            if (f.FieldType == typeof(string)) f.SetValue(player, Convert.ToString(value));
            else if (f.FieldType.IsPrimitive) f.SetValue(player, Convert.ChangeType(value, f.FieldType));
        }
        catch (Exception) { }
    }
}
