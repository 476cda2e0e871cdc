/*
 * Ties a pooled effect to the hero that owns it. Setting mHero moves the die, order-over and quit
 * subscriptions from the old hero to the new one, and fires the clear and reset events and hooks.
 * Any of those events sends the effect's object back to the pool. Awake adopts the inspector's
 * hero, and _Dispose clears mHero so the subscriptions are dropped.
 */
using UnityEngine;
using System;
using PureMVC.Patterns;

public class HeroFX : Repeater
{
	public Hero hero;
	private Hero _mHero;

	[NonSerialized]
	public bool isDestroyWhenOrderOver = true;

	public event Action onHeroResetHandler;
	
	/// <summary>
	/// 特效的拥有者Hero被清除时调用
	/// </summary>
	public event Action onHeroClearHandler;
	
	protected DotaProxy _dotaProxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		}
	}

	public Hero mHero
	{
		get
		{
			return _mHero;
		}
		set
		{
			// Unsubscribing from the old hero before the swap keeps its events from recycling an
			// effect that is now bound to another hero.
			if (_mHero != null)
			{
				_mHero.die -= mHero_die;
				if (_dotaProxy != null)
				{
					_dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
					_dotaProxy.onQuit -= _dotaProxy_onQuit;
				}
				if (onHeroClearHandler != null)
				{
					onHeroClearHandler();
				}
				// The clear hook runs while _mHero still holds the old hero, so subclasses can
				// undo their own subscriptions.
				_OnHeroClear();
			}
			_mHero = value;
			if (_mHero != null)
			{
				_mHero.die += mHero_die;
				if (_dotaProxy != null)
				{
					_dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
					_dotaProxy.onQuit += _dotaProxy_onQuit;
				}

				if (onHeroResetHandler != null)
				{
					onHeroResetHandler();
				}
				_OnHeroReset();
			}
		}
	}
	
	protected virtual void _OnHeroReset()
	{
		
	}

	protected virtual void _OnHeroClear()
	{

	}

	void Awake()
	{
		mHero = hero;
	}

	void mHero_die()
	{
		// No recycling while the engine is quitting or in the editor.
		if (!Engine.isQuitting && !Application.isEditor)
		{
			_Recycle();
		}
	}

	void _dotaProxy_onCurrentOrderOver()
	{
		// Setting isDestroyWhenOrderOver to false lets the effect outlive the end of the current
		// order; it defaults to true.
		if (isDestroyWhenOrderOver)
		{
			_Recycle();
		}
	}

	void _dotaProxy_onQuit()
	{
		_Recycle();
	}

	void _Recycle()
	{
		if (this!= null && gameObject != null)
		{
			Pool.Recycle(gameObject);
		}
	}

	protected override void _Dispose()
	{
		mHero = null;
	}
}
