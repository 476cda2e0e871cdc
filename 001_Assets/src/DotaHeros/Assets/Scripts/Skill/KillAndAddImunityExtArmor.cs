/*
 * Grants an ImunityExtArmor to the hero passed to Apply. A first call adds a new one and
 * configures it from this effect's fields; later calls only add count to the existing one and
 * reset its lifeTime.
 */
using UnityEngine;

public class KillAndAddImunityExtArmor : HeroEffect
{
    public int armor;
    public float lifeTime;

    public int addEnergy = 0;
    public int count;
    public EffectPos fxPos;
    public string fx;
    public int[] extImunity;


    protected override void _Awake()
    {
        // Cleared before base._Awake so the effect survives the end of the current order.
        this.bcn = false;
        base._Awake();
    }

    public void Apply(Hero attacker)
    {
        ImunityExtArmor ea = attacker.GetComponent<ImunityExtArmor>();
        if (ea == null)
        {
            ea = attacker.AddEffect<ImunityExtArmor>();
            ea.actor = attacker;
            ea.armor = this.armor;
            ea.count += this.count;
            ea.lifeTime = this.lifeTime;
            ea.addEnergy = this.addEnergy;
            ea.fx = this.fx;
            ea.fxPos = this.fxPos;
            ea.extImunity = this.extImunity;
        }
        else
        {
            ea.count += this.count;
            ea.lifeTime = this.lifeTime;
        }
    }
}
