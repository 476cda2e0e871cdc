/*
 * Hero detail view layout that gathers star, equipment, experience and action-button widgets. It
 * also holds effect objects, four equipment state colors and a moveTime float.
 * Layout_HeroDetailedInfoPanel embeds one instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class Layout_HeroDetailedInfoItem : MonoBehaviour
{
    /// <summary>
    /// Despite its constant-style name, this is a serialized int, so each prefab can give it a
    /// different value.
    /// </summary>
    public int COSTOFEVOLUTION;
    public List<UISprite> pngStartList;
    public UISprite pngHeroType;
    public UILabel txtHeroName;
    public UISprite nameKuang; 
    /// <summary>
    /// The four equipment lists from here on are sized independently, so indexing them together
    /// relies on matching Inspector setup.
    /// </summary>
    public List<UIButton> btnEquitMent;
    public List<UISprite> pngEquitMenGrade;
    public List<UISprite> pngEquitMengState;
    public List<UILabel> EquitTextState;
    public List<Phalanx> pngEquipStars;
    public UILabel txtFightPower;
    public UILabel txtLevel;
    public UILabel txtExperience;
	public ProgressAnimationPlayer pngEvolutionExperience;
    public UILabel txtEvolutionPercent;
    public UIButton btnExperienceUp;
    public UIButton btnAdvance;
    public UIButton btnGetTheSoulTone;
    public UIButton btnEvolution;
    public UIButton btnDetaild;
    public UIButton btnSkillUp;
    public UIButton btnAltas;
    public UIButton btnClose;
    public UISprite spDetaildBg;
    public UISprite spSkillUpBg;
    public UISprite imgAltasBg;
    public UILabel txtAdvance;

    public GameObject goAdvanceFX;
    public GameObject goEvolutionFX;

    public GameObject goHeroAnimationHeroPos;

    public Color canEquip;
	public Color hasEquip;
	public Color canForgin;
	public Color noEquip;
    public float moveTime;
    public UIButton changeSkinBtn;
    public UISprite ChangeSkinBtnSprite;
}
