// one hero property split by source, as HeroManager.GetHeroAllPropertyData hands it out
public class AllProperty
{
    public string heroPropertyName;
    public int heroProperty;
    public int equipsProperty;
    public int skillProperty;
}
