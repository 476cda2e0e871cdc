/// <summary>
/// Change adds baseValue plus deltaByLv per action level to a matching property: 100+10+5*2=120;
/// other properties pass through unchanged.
/// </summary>
public class ActionPropertyEffect : ActionEffect
{
    public HeroProperty property;
    public int baseValue;
    public int deltaByLv;

    public int Change(HeroProperty property, int value)
    {
        if (this.property == property)
        {
            return value + baseValue + deltaByLv * mHeroAction.levelIndex;
        }
        else
        {
            return value;
        }
    }
}
