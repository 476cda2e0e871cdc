/*
 * Abstract base for chain effects. Do stores the target list and the step interval, then hands
 * control to the subclass's _Do. Each frame the chain's UV animation is stepped through
 * UpdateFrame, and clearing the hero action drops the stored targets.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ChainBase : MoveEffect
{
    public GameObject chainGO;//链子
    protected LineRenderer line;
    protected List<Hero> _targets;
    protected UVAnimCtrl _uvCtrl;
	protected float _interval = 0.2f;
    
    protected abstract void _Do();
    void Awake()
    {
        line = chainGO.GetComponent<LineRenderer>();
        _uvCtrl = chainGO.GetComponent<UVAnimCtrl>();
        _uvCtrl.isEnable = false;
    }
    
    public void Do(List<Hero> targets, float interval=0.2f)
    {
        // Keeps the caller's list itself, so a subclass that adds to it also changes the caller's
        // list.
        _targets = targets;
		_interval = interval;
        _Do();
	}
    protected override void _OnUpdate()
    {
        if (_uvCtrl != null) _uvCtrl.UpdateFrame();
    }
    
    protected override void _OnHeroActionClear()
    {
        _targets = null;
        
        base._OnHeroActionClear();
    }
}
