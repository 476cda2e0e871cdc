/*
 * Fills one highest-damage row when data is assigned. Places up to 3 show a medal sprite instead
 * of the number. The row also shows the player and guild, and the team's heroes in a nested
 * one-row list.
 */
using NetProtocol;
using UnityEngine;

// A row of the highest damages of a chapter: place (a medal for the first three), damage, player and the team's heroes.
public class HighestDamageItem : MonoBehaviour, IAsynPhalanxItem<HighestDamageItem.Row>
{
    public class Row
    {
        public int ranking;
        public HighestDamageData data;
    }

    private Layout_HighestDamageItem _mLayout;
    private Row _data;

    private Layout_HighestDamageItem _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_HighestDamageItem>();
            return _mLayout;
        }
    }

    public Row data
    {
        get { return _data; }
        set
        {
            _data = value;
            if (_data == null || _data.data == null) return;
            HighestDamageData d = _data.data;
            // Place 2 shows sprite "pt_cheng_2" with the number hidden; place 4 hides the medal
            // and shows "4".
            bool medal = _data.ranking <= 3;
            _layout.imgSpBest.gameObject.SetActive(medal);
            _layout.txtRank.gameObject.SetActive(!medal);
            if (medal) _layout.imgSpBest.spriteName = "pt_cheng_" + _data.ranking;
            else _layout.txtRank.text = _data.ranking.ToString();
            _layout.txtDamageValue.text = d.damageValue.ToString();
            UIUtil.SetPlayerIconSprite(_layout.headIcon, d.headIcon);
            _layout.headFrame.spriteName = ItemManager.instance.GetIconFromId(d.headFrame);
            _layout.txtLevelNum.text = d.playerLevel.ToString();
            _layout.levelImg1.SetActive(d.playerVip == 0);
            _layout.levelImg2.SetActive(d.playerVip > 0);
            _layout.txtPlayerName.text = d.playerName;
            _layout.txtGuildName.text = d.guildName;
            // A null hero list builds an empty row; otherwise Build is called with 1 and the hero
            // count, one entry per hero.
            TeamCopyRankHeroData[] heroes = d.heroDatas ?? new TeamCopyRankHeroData[0];
            _layout.phalanxHeroList.Build<HighestDamageHeroItem, TeamCopyRankHeroData>(1, heroes.Length, heroes);
        }
    }
}
