/*
 * On spawn, creates an AllHeroPropertyEffect on the match object from layout values, with its
 * amount scaled by level and the spawning hero as actor. For the three move-speed properties and
 * shot speed, it also pushes a speed-up or slow-down floating text over every hero.
 */
using UnityEngine;

public class SpawnAllHeroPropertyEffect : SpawnPassiveAbility
{ 
	
	public EffectPos fxPos { get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx { get { return layout.GetString("fx"); } }
	public HeroProperty property { get { return (HeroProperty)layout.GetEnum("property"); } }
    public LegalTargetType legalTargetType { get { return layout.GetLegalTargetType("legalTargetType"); } }
	public int baseValue { get { return layout.GetInt("baseValue"); } }
	public int deltaByLv { get { return layout.GetInt("deltaByLv"); } }

    protected override void _Spawned()
	{
		AllHeroPropertyEffect effectInst = matchObject.AddComponent<AllHeroPropertyEffect>(); 
		effectInst.fxPos = fxPos;
        effectInst.fx = fx;
        effectInst.property = property;
        effectInst.legalTargetType = legalTargetType;
        // Example: baseValue 10, deltaByLv 5 and levelIndex 2 give 20.
        effectInst.value = baseValue + deltaByLv * levelIndex;
        effectInst.actor = mHero;

        switch (property)
        {
            case HeroProperty.XMOVESPPED:
            case HeroProperty.YMOVESPPED:
            case HeroProperty.RMOVESPPED:
            case HeroProperty.SHOTSPEED:
                // The text is pushed for every hero in Hero.allHeros, whatever its team or state.
                // A value of exactly zero shows no text.
                Hero.allHeros.ForEach(
                    delegate(Hero h)
                    {
                        if (effectInst.value < 0)
                        {
                            MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.BAD, "floating_text_dec_speed"));
                        }
                        else if (effectInst.value > 0)
                        {
                            MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.GOOD, "floating_text_inc_speed"));
                        }
                    });
                break;
            default:
                break;
        }
    }

	
}
