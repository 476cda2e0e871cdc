/*
 * Fills the enemy guild card from a GuildEnemyGuildInfo and closes it on a click of the mask.
 */
using UnityEngine;

// The enemy guild's card in the guild fight (GUI_EnemyGuildInfo); the mask closes it.
public class GuildEnemyGuildInfoPanel : Panel
{
    private Layout_GuildEnemyGuildInfoPanel _mLayout;

    private Layout_GuildEnemyGuildInfoPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_GuildEnemyGuildInfoPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        // Mask may be absent, so both subscribing here and unsubscribing in _Dispose check it.
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    public void UpdateContent(GuildEnemyGuildInfo info)
    {
        // A null info leaves whatever the labels showed before.
        if (info == null) return;
        // A zero id, rank or rate shows as a blank label. Member count and power always show a
        // number, so a power of 0 reads "0".
        _SetText(_layout.guildIdLabel, info.guildId != 0 ? info.guildId.ToString() : string.Empty);
        _SetText(_layout.guildNameLabel, info.guildName ?? string.Empty);
        _SetText(_layout.guildOwnerNameLabel, info.guildOwnerName ?? string.Empty);
        _SetText(_layout.guildMemberNumLabel, info.guildMemberNum.ToString());
        _SetText(_layout.guildPowerLabel, info.guildPower.ToString());
        _SetText(_layout.guildRankLabel, info.guildRank != 0 ? info.guildRank.ToString() : string.Empty);
        _SetText(_layout.guildRateLabel, info.guildRate != 0 ? info.guildRate.ToString() : string.Empty);
    }

    /// <summary>
    /// Layout labels that are not assigned are skipped rather than set.
    /// </summary>
    private static void _SetText(UILabel label, string text)
    {
        if (label != null) label.text = text;
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        ToClosePanel();
    }
}
