/*
 * Trades part of the owner's health for timed stat effects. It sets the owner's health to
 * healthRate percent of its current value, then adds one HeroPropertyEffect per propertyData
 * entry. The effects go on matchObject, not on the target.
 */
using UnityEngine;

public class HealthToHeroProperty : HitEffect
{
    public int healthRate { get { return layout.GetInt("healthRate"); } }
    public HeroPropertyData[] propertyData { get { return layout.GetHeroPropertyDatas("propertyData"); } }
    public int baseLifeTime { get { return layout.GetInt("baseLifeTime"); } }
    public int lifeTimeByLv { get { return layout.GetInt("lifeTimeByLv"); } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        //调整血量
        int destHealth = Mathf.Max(1, mHero.health * healthRate / 100);
        // A floor of 1 keeps the owner alive: 500 at 40 gives 200, while 2 at 10 gives 0 and is
        // raised to 1.
        mHero.health = destHealth;

        // All effects share one lifetime: 300 plus 100 at level 1 gives 4.0.
        float lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f; 
        for (int i = 0; i < propertyData.Length; ++i)
        {
            HeroPropertyData data = propertyData[i];
            
            HeroPropertyEffect hpe = matchObject.AddComponent<HeroPropertyEffect>();
            hpe.fxPos = data.fxPos;
            hpe.fx = data.fxName;
            hpe.property = data.property;
            // Each value scales with levelIndex using its own entry's base and per-level amounts.
            hpe.value = data.baseValue + data.deltaByLv * mHeroAction.levelIndex;
            hpe.lifeTime = lifeTime;
            hpe.isDestroyWhenHeroDie = true;
            hpe.actor = mHero;
        }
    }
}
