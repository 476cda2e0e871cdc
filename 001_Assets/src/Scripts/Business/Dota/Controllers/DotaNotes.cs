/// <summary>
/// 副本战斗通知定义
/// </summary>
public class DotaNotes
{
    //奇谈副本打完
    public const string TREASURE_FIGHT_OVER = "TREASURE_FIGHT_OVER";
    //从外部进入dota
    public const string EXTERNAL_ENTER_DOTA = "EXTERNAL_ENTER_DOTA";
    //从外部进入dota成功
    public const string EXTERNAL_ENTER_DOTA_SUCCESS = "EXTERNAL_ENTER_DOTA_SUCCESS";
    //从外部退出dota
    public const string EXTERNAL_EXIT_DOTA = "EXTERNAL_EXIT_DOTA";
    //退出组队探宝副本战斗
    public const string EXIT_TEAM_COPY_FIGHT = "EXIT_TEAM_COPY_FIGHT";


    //dota副本操作通知(点击英雄技能、catch、duel)
    public const string DOTA_OPERATION = "DOTA_OPERATION";
    //dota副本回放
    public const string DOTA_REPLAY = "DOTA_REPLAY";
    //dota副本退出
    public const string DOTA_EXIT = "DOTA_EXIT";
    //dota副本有角色死亡
    public const string DOTA_SOMEONE_DIE = "DOTA_SOMEONE_DIE";
    //dota副本初始化完毕
    public const string DOTA_INIT = "DOTA_INIT";
    //dota副本开始战斗
    public const string DOTA_GOON = "DOTA_GOON";
    //提示开始战斗
    public const string DOTA_GOON_TIP = "DOTA_GOON_TIP";
    //刷新拣取状态(spc 地图特效)
    public const string DOTA_UPDATE_PICKUP = "DOTA_UPDATE_PICKUP";
    //清除ui全部提示，给引导用，关闭正在播放的提示动画(主动关闭)
    public const string DOTA_CLEAR_UI = "DOTA_CLEAR_UI";
    //在不屏蔽战斗剧情时使用，主要是为了兼容剧情对话屏蔽战斗ui，导致教程战斗时ui不显示
    public const string DOTA_SET_ENERGY_AND_BLOOD_DISABLE = "DOTA_SET_ENERGY_AND_BLOOD_DISABLE";
    //dota捡取boss栗子
    public const string DOTA_PICK_ALL = "DOTA_PICK_ALL";
   
    //dota副本下一局开始
    public const string DOTA_NEXT = "DOTA_NEXT";
    //dota副本开始下一个对手
    public const string DOTA_NEXT_OPP = "DOTA_NEXT_OPP";
    //dota副本回放播放完毕
    public const string DOTA_REPLAY_OVER = "DOTA_REPLAY_OVER";
    //dota副本技能释放触发
    public const string DOTA_SUPER_SKILL = "DOTA_SUPER_SKILL";


    //副本战斗完成，发起结算（copyid）
    public const string COPY_DOTA_OVER = "COPY_DOTA_OVER";
    //远征角斗场战斗完成
    public const string EXPEDITION_DOTA_OVER = "EXPEDITION_DOTA_OVER";
    //pvp角斗场战斗完成
    public const string PVP_DOTA_OVER = "PVP_DOTA_OVER";
    //公会战战斗完成
    public const string GUILD_DOTA_OVER = "GUILD_DOTA_OVER";
    //活动角斗场战斗完成
    public const string ACTIVITY_DOTA_OVER = "ACTIVITY_DOTA_OVER";
    //组队探宝 完成
    public const string TEAM_COPY_DOTA_OVER = "TEAM_COPY_DOTA_OVER";
    //教学副本屏蔽不需要的组件
    public const string DOTA_HIDE_NO_NEED_COMPONENT = "DOTA_HIDE_NO_NEED_COMPONENT";
    /// <summary>
    /// Counterpart of DOTA_HIDE_NO_NEED_COMPONENT. Like every constant here, its value is the same
    /// text as its name, so that string is the key shared by sender and receiver; editing the text,
    /// not just the field name, changes the key.
    /// </summary>
    public const string DOTA_SHOW_NO_NEED_COMPONENT = "DOTA_SHOW_NO_NEED_COMPONENT";

    //教学副本屏蔽英雄头像
    public const string DOTA_HIDE_HERO_PHOTO = "DOTA_HIDE_HERO_PHOTO";
    /// <summary>
    /// Show half of the hero-portrait pair opened by DOTA_HIDE_HERO_PHOTO.
    /// </summary>
    public const string DOTA_SHOW_HERO_PHOTO = "DOTA_SHOW_HERO_PHOTO";

    //显示副本教学文字
    public const string SHOW_DOTA_TOTURIAL = "SHOW_DOTA_TOTURIAL";
    /// <summary>
    /// Hide half of the tutorial-text pair opened by SHOW_DOTA_TOTURIAL. The misspelling is part of
    /// the value, so any code matching the literal must spell it the same way.
    /// </summary>
    public const string HIDE_DOTA_TOTURIAL = "HIDE_DOTA_TOTURIAL";
    /// <summary>
    /// A third tutorial note with its own key, separate from both show and hide.
    /// </summary>
    public const string OVER_DOTA_TOTURIAL = "OVER_DOTA_TOTURIAL";

    //显示技能快速点击提示面板
    public const string SHOW_QTE_PANEL = "SHOW_QTE_PANEL";
    /// <summary>
    /// Hide half of the QTE panel pair opened by SHOW_QTE_PANEL.
    /// </summary>
    public const string HIDE_QTE_PANEL = "HIDE_QTE_PANEL";
    /// <summary>
    /// A key separate from show and hide, so moving the QTE button is its own note rather than part
    /// of showing the panel.
    /// </summary>
    public const string SET_QTE_BUTTON_POSITION = "SET_QTE_BUTTON_POSITION";

    //技能快速点击触发技能释放完成
    public const string QTE_BUTTION_CLICK_FINISH = "QTE_BUTTION_CLICK_FINISH";

    /// <summary>
    /// The fight-level notes from here on carry no DOTA_ prefix in name or value. Like the rest,
    /// each value equals its name.
    /// </summary>
    public const string FIGHT_FRAME_DATA = "FIGHT_FRAME_DATA";

    public const string FIGHT_DROP = "FIGHT_DROP";

    /// <summary>
    /// The value matches the name exactly, including QUICK_MATCH, so every sender and listener must
    /// use this same text.
    /// </summary>
    public const string FIGHT_QUICK_MATCH_REPLAY_OVER = "FIGHT_QUICK_MATCH_REPLAY_OVER";
}
