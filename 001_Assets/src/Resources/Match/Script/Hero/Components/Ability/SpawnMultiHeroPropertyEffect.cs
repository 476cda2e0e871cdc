/// <summary>
/// Adds one HeroPropertyEffect for each configured entry, each with its own property, effect and
/// value scaled by the hero's level index.
/// </summary>
public class SpawnMultiHeroPropertyEffect : SpawnPassiveAbility {

    public HeroPropertyData[] propertyData {
        get { return layout.GetHeroPropertyDatas("propertyData"); }
    }

    protected override void _Spawned() {
        for (int i = 0; i < propertyData.Length; i++) {
            HeroPropertyData data = propertyData[i];
            HeroPropertyEffect effect = matchObject.AddComponent<HeroPropertyEffect>();
            effect.fxPos = data.fxPos;
            effect.fx = data.fxName;
            effect.property = data.property;
            // Each entry scales on its own as baseValue + deltaByLv * levelIndex.
            effect.value = data.baseValue + data.deltaByLv * levelIndex;
            effect.actor = mHero;
        }
    }
}
