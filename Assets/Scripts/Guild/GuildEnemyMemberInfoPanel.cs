/*
 * Fills an enemy member's card from EnemyPlayerInfo plus a guild name passed separately. It then
 * lays out the heroes of each team slot the layout has. The mask closes it.
 */
using NetProtocol;
using UnityEngine;

// An enemy guild member's card in the guild fight (GUI_GuildEnemyMemberInfo): name, icon, power, points, level,
// guild and the heroes of each team (GuildFightHeroItem); the mask closes it.
public class GuildEnemyMemberInfoPanel : Panel
{
    private Layout_GuildEnemyMemberInfoPanel _mLayout;

    private Layout_GuildEnemyMemberInfoPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_GuildEnemyMemberInfoPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    public void UpdateContent(EnemyPlayerInfo info, string guildName)
    {
        // A null info leaves the card unchanged. The layout labels themselves are not null-checked
        // here.
        if (info == null) return;
        _layout.name.text = info.nickname;
        _layout.iconSprite.spriteName = info.icon.ToString();
        _layout.powerLabel.text = info.power.ToString();
        _layout.pointLabel.text = info.point.ToString();
        _layout.levelLabel.text = info.level.ToString();
        _layout.guildNameLabel.text = guildName;
        PlayerTeams[] teams = info.teams ?? new PlayerTeams[0];
        // Slot i of the layout shows the team whose teamId is i + 1, so slot 0 takes team 1.
        // Array.Find returns the first match, or null when there is none.
        for (int i = 0; i < _layout.teams.Count; i++)
        {
            PlayerTeams team = System.Array.Find(teams, t => t.teamId == i + 1);
            // A missing team or hero list becomes an empty array, and Reset then leaves that slot
            // with no items.
            PlayerHero[] heroes = team != null && team.heros != null ? team.heros : new PlayerHero[0];
            Phalanx phalanx = _layout.teams[i];
            phalanx.Reset(1, heroes.Length, heroes.Length);
            // Items are filled in array order: heroes[j] goes to item j.
            for (int j = 0; j < heroes.Length; j++) phalanx.Get<GuildFightHeroItem>(j).UpdateContent(heroes[j]);
        }
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        ToClosePanel();
    }
}
