/*
 * A variant that adds its value only through EffectiveChange, a limited number of times; the
 * inherited Change overloads are overridden to return the input untouched. Each successful
 * application is counted, and the component destroys itself once the count reaches maxTimes. A new
 * instance for a property that already has one hands its settings to the existing instance and
 * removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroPropertyEffectWithTimes : HeroPropertyEffect
{
	int _effectTimes = 0;
	public int maxTimes;
	public List<SkillPos> skillPosList ;

	public HeroPropertyEffectWithTimes()
    {
        // Defaults to NONE plus the three skill slots.
        skillPosList = new List<SkillPos>() { SkillPos.NONE, SkillPos.Skill0, SkillPos.Skill1, SkillPos.Skill2 };
    }

	protected override void _Start()
	{
		base._Start();
		List<HeroPropertyEffectWithTimes> propertyEffectWithTimesList = GetComponents<HeroPropertyEffectWithTimes>();
        foreach (HeroPropertyEffectWithTimes item in propertyEffectWithTimesList)
        {
            // The existing instance takes this one's maxTimes and lifeTime, and this new instance
            // releases its visual and destroys itself. The existing instance's use count is not
            // reset.
            if (item != this && item.property == property)
            {
                item.maxTimes = maxTimes;
                item.lifeTime = lifeTime;
				Recycle();
				MatchBehavior.Destroy(this);
            }
        }
	}
	
	override public int Change(HeroProperty property, int value)
	{
		return value;
	}

	override public float Change(HeroProperty property, float value)
	{
		return value;
	}
	
    public int EffectiveChange(HeroProperty property, int value)
    {
        int ret = value;
		// Example: with maxTimes 2 and value 5, the first two calls each turn 10 into 15, and the
		// second call also destroys the component. With maxTimes 0, the first call returns the
		// input and destroys.
		if (this.property == property && _effectTimes < maxTimes)
		{
			_effectTimes++;
			ret += this.value;
		}
		if(_effectTimes >= maxTimes){
			MatchBehavior.Destroy(this);
		}
        return ret;
    }

    public float EffectiveChange(HeroProperty property, float value)
    {
        float ret = value;
		if (this.property == property && _effectTimes < maxTimes)
		{
			_effectTimes++;
			ret += this.value;
		}
		if(_effectTimes >= maxTimes){
			MatchBehavior.Destroy(this);
		}
        return ret;
    }
}
