/*
 * Abstract HeroEffect whose subclasses supply the OnPreDieAction coroutine; it adds no behaviour
 * of its own.
 */
using UnityEngine;
using System.Collections;

public abstract class OnPreDieEffect : HeroEffect
{
    public abstract IEnumerator OnPreDieAction();
}
