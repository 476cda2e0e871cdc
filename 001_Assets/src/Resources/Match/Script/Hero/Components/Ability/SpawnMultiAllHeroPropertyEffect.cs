/*
 * Adds one AllHeroPropertyEffect for each configured entry, with that entry's property, effect and
 * level-scaled value and one shared legal-target filter. The first speed-related entry also shows
 * floating text over every hero.
 */
using Basic.Managers;

public class SpawnMultiAllHeroPropertyEffect : SpawnPassiveAbility {

    public HeroPropertyData[] propertyData {
        get { return layout.GetHeroPropertyDatas("propertyData"); }
    }
    public LegalTargetType legalTargetType {
        get { return layout.GetLegalTargetType("legalTargetType"); }
    }

    protected override void _Spawned() {
		bool show = false;
        // propertyData is read again from the layout on each access, including every loop test.
        for (int i = 0; i < propertyData.Length; i++) {
            HeroPropertyData data = propertyData[i];
            AllHeroPropertyEffect effect = matchObject.AddComponent<AllHeroPropertyEffect>();
            effect.fxPos = data.fxPos;
            effect.fx = data.fxName;
            effect.property = data.property;
            effect.legalTargetType = legalTargetType;
            effect.value = data.baseValue + data.deltaByLv * levelIndex;
            effect.actor = mHero;
			// Only the first speed-related entry makes floating text, so several speed entries do
			// not repeat the message.
			if (!show) {
				switch (data.property) {
				case HeroProperty.moveSpeed:
				case HeroProperty.maxMoveSpeed:
				case HeroProperty.moveAcc:
				case HeroProperty.moveMaxAcc:
					Hero.allHeros.ForEach(h => {
						// The sign of the value picks the message; a value of zero shows nothing
						// but still sets show.
						if(effect.value < 0) MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.none, OTManager.Get("floating_text_dec_speed")));
						else if(effect.value > 0) MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.buff, OTManager.Get("floating_text_inc_speed")));
					});
					show = true;
					break;
				}
			}
        }
    }
}
