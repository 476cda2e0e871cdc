/*
 * Effect whose only behaviour here is a lifetime. When lifeTime is positive it destroys itself
 * after that many seconds; otherwise it stays until the base HeroEffect rules remove it on the
 * hero's death or at the end of the order.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Helper;
using System.Collections.Generic;

public class HuanCiChangeAnimation : HeroEffect
{
    public int actionRange;
    public HeroAnimation animation;
    public float delay;
    public bool fxOnTarget;
    public Vector3 fxOffset;
    public float lifeTime = 0;
    public float hitDelay = 0;
    public string fx = string.Empty;
    public int cd;

    protected override void _Start()
    {
        base._Start();

        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }

    IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, lifeTime);
        Destroy(this);
    }
}
