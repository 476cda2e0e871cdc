/*
 * Lifts a hero by flyHeight hundredths of a unit over one second and adds a Floating bob. Both are
 * undone when the effect is destroyed. A second Fly on the same object destroys itself in Start,
 * so only one rise applies.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fly : TargetEffect
{
    public int flyHeight = 50;
    public int flyRadius = 30;
    
    private bool hasRisen;
    private bool isQuitting;
    private bool isDuplicate;
    private Floating floating;
    
    protected void Start()
    {
        base.Start();

        List<Fly> exists = new List<Fly>(GetComponents<Fly>());

        foreach (Fly fly in exists)
        {
            if (fly != this && !fly.isDuplicate)
            {
                // The newcomer is marked as a duplicate before it is destroyed, so other instances
                // do not mistake it for the original.
                isDuplicate = true;
                Destroy(this);
                return;
            }
        }
        
        gameObject.MoveBy(Vector3.up * flyHeight * 0.01f, 1, 0, EaseType.easeOutQuad);
        floating = gameObject.AddComponent<Floating>();
        floating.radius = flyRadius * 0.01f;
        hasRisen = true;
    }
    
    void OnDestroy()
    {
        // The descent is skipped while the engine is quitting, and for duplicates, which never
        // rose.
        if(!Engine.isQuitting && hasRisen)
        {
            Destroy(floating);
            gameObject.MoveBy(-Vector3.up * flyHeight * 0.01f, 1, 0, EaseType.easeInQuad);
        }
        
        base.OnDestroy();
    }
    
    public override bool IsLegalAttacker(Hero attacker)
    {
        return true;
    }
}
