/*
 * Fills a hero cell from team-copy rank data. The icon comes from the hero looked up by heroId and
 * is blank when no hero is found; the frame is chosen by grade. The star row and level text come
 * straight from the data.
 */
using NetProtocol;
using UnityEngine;

// A hero of a highest-damage team: icon, grade frame, stars and level.
public class HighestDamageHeroItem : MonoBehaviour, IAsynPhalanxItem<TeamCopyRankHeroData>
{
    private Layout_HighestDamageHeroItem _mLayout;
    private TeamCopyRankHeroData _data;

    private Layout_HighestDamageHeroItem _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_HighestDamageHeroItem>();
            return _mLayout;
        }
    }

    public TeamCopyRankHeroData data
    {
        get { return _data; }
        set
        {
            _data = value;
            if (_data == null) return;
            HeroData hero = HeroManager.instance.GetAllHeroByPetid(_data.heroId);
            _layout.icon.spriteName = hero != null ? hero.icon : string.Empty;
            _layout.frame.spriteName = ItemManager.instance.GetHeroGradeFrame(_data.heroGrade);
            _layout.phxStar.Reset(1, _data.heroStar, _data.heroStar);
            _layout.txtlevel.text = _data.heroLevel.ToString();
        }
    }
}
