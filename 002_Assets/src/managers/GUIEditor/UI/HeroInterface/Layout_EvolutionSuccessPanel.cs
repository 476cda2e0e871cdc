/*
 * Panel layout with Pre and Current growth labels for three attributes, three change labels, a
 * close button and two Layout_HeroPhoto views.
 */
using UnityEngine;

public class Layout_EvolutionSuccessPanel : Layout_Panel
{
    public UILabel txtPreStrengthGrow;
    public UILabel txtPreIntelligenceGrow;
    public UILabel txtPreAgilityGrow;
    public UILabel txtCurrentStrengthGrow;
    public UILabel txtCurrentIntelligenceGrow;
    public UILabel txtCurrentAgilityGrow;
    public UILabel txtStrengthChange;
    public UILabel txtIntelligenceChange;
    public UILabel txtAgilityChange;
    public UIButton btnClose;

    public Layout_HeroPhoto perHeroInfo;
    public Layout_HeroPhoto currentHeroInfo;
}
