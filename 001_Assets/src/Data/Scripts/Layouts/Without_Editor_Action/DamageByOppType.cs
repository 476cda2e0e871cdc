/*
 * Rescales each hit by a per-type multiplier taken from the first typeDamages entry that matches
 * the target's type.
 */
using UnityEngine;

public class DamageByOppType : Damage
{
    public TypeDamageExt[] typeDamages { get { return layout.GetTypeDamageExts("typeDamages"); } }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        if (deltaHealth != 0)
        {
            TypeDamageExt td = System.Array.Find(typeDamages, it => it.type == target.type);

            if (td != null)
            {
                // Ten-thousandths that grow with level: 10000 plus 1000 at level 2 gives 12000,
                // turning -100 into -120. Unmatched types are unchanged.
                deltaHealth = deltaHealth * (td.baseProbability + td.probabilityBylv * mHeroAction.levelIndex) / 10000;
            }
        }

        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
