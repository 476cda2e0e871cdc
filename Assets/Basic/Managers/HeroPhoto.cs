/*
 * Fills a portrait view from a hero template, from its dynamic data or from plain numbers. The
 * richer overloads reduce their input to level, star, grade and icon, then pass them to the
 * overload that sets sprites, the level label, stars and the mercenary, boss and dead marks. Every
 * widget is null-checked, so a view missing some parts still shows the rest.
 */
using NetProtocol;
using UnityEngine;

namespace Basic.Managers
{
    // A hero's portrait (view with Layout_HeroPhoto): photo, grade frame ("frame_<grade>"), level, stars.
    public class HeroPhoto : MonoBehaviour
    {
        private Layout_HeroPhoto _layout;

        private Layout_HeroPhoto layout
        {
            get
            {
                if (_layout == null) _layout = GetComponent<Layout_HeroPhoto>();
                return _layout;
            }
        }

        public UISprite imgFrame { get { return layout != null ? layout.imgFrame : null; } }
        public UISprite imgPhoto { get { return layout != null ? layout.imgPhoto : null; } }
        public Phalanx phxStar { get { return layout != null ? layout.phxStar : null; } }
        public UILabel txtGrade { get { return layout != null ? layout.txtGrade : null; } }

        public void UpdateContent(HeroData hero)
        {
            UpdateContent(hero, false, 0);
        }

        public void UpdateContent(HeroData hero, bool isMercenary, int state)
        {
            if (hero == null) return;
            HeroDynamicData d = hero.dynamicData;
            // Without dynamic data the hero shows at level 1 and grade 1 with its base stars, and
            // not as a boss.
            UpdateContent(d != null ? d.level : 1, d != null ? d.star : hero.baseStar, d != null ? d.grade : 1, hero.icon, isMercenary, d != null && d.isBoss, state);
        }

        // hp: the hp left where a caller knows it (the team copy's enemies, hpProcess of 10000), else 0: not a dead state
        public void UpdateContent(HeroDynamicData hero, bool isMercenary = false, int hp = 0)
        {
            if (hero == null) return;
            // The icon comes from the template found by tplID; an unknown template gives an empty
            // sprite name.
            HeroData tpl = HeroManager.instance.GetAllHeroByPetid(hero.tplID);
            UpdateContent(hero.level, hero.star, hero.grade, tpl != null ? tpl.icon : "", isMercenary, hero.isBoss, 0);
        }

        public void UpdateContent(string icon)
        {
            if (imgPhoto != null) imgPhoto.spriteName = icon;
        }

        // a hero without level: its stars, the frame of its grade and its picture (grade 0: the blank frame)
        public void UpdateContent(int star, int grade, string icon)
        {
            UpdateContent(icon);
            // Unlike the full overload, which always asks for "frame_" + grade, a grade of 0 or
            // less here clears the frame sprite.
            if (imgFrame != null) imgFrame.spriteName = grade > 0 ? "frame_" + grade : string.Empty;
            // Level 0 hides the level label, so only stars show.
            _SetLevelAndStars(0, star);
        }

        // state: 0 alive, anything else dead (greyed, "dead" mark shown).
        public void UpdateContent(int level, int star, int grade, string icon, bool isMercenary = false, bool isBoss = false, int state = 0)
        {
            UpdateContent(icon);
            if (imgFrame != null) imgFrame.spriteName = "frame_" + grade;
            _SetLevelAndStars(level, star);
            if (layout == null) return;
            if (layout.imgMercenary != null) layout.imgMercenary.gameObject.SetActive(isMercenary);
            if (layout.imgBoss != null) layout.imgBoss.gameObject.SetActive(isBoss);
            // Example: state 2 counts as dead, so the dead marks show and the photo turns grey;
            // state 0 restores white.
            bool dead = state != 0;
            if (layout.imgDead != null) layout.imgDead.gameObject.SetActive(dead);
            if (layout.txtDead != null) layout.txtDead.gameObject.SetActive(dead);
            if (imgPhoto != null) imgPhoto.color = dead ? UIUtil.GrayColor : Color.white;
        }

        private void _SetLevelAndStars(int level, int star)
        {
            if (layout == null) return;
            if (layout.txtLevel != null)
            {
                // The text is written even when hidden, so the label holds the last level passed.
                layout.txtLevel.gameObject.SetActive(level > 0);
                layout.txtLevel.text = level.ToString();
            }
            if (layout.phxStar != null) layout.phxStar.Reset(1, star, star);
        }
    }
}
