/*
 * Holds the single registry of hero displays and effect displays, created eagerly in a static
 * field. Entries are added and removed through its methods. Lookups scan the lists in order and
 * return the first match or null. Clear recycles every registered object and then empties both
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

using pbmsg;

public class DisplayManager
{
	private DisplayManager()
	{
		// Logs an error when a second instance is constructed, since the static field creates the
		// first.
		if (_instance != null)
		{
			Log.Error("Please use DisplayManager to get instance.");
		}
	}
	
	private static DisplayManager _instance = new DisplayManager();
	public static DisplayManager instance
	{
		get
		{
			return _instance;
		}
	}
	
	/// 英雄列表
	private List<DHero> _heroes = new List<DHero>();
	public List<DHero> heroes
	{
		get
		{
			return _heroes;
		}
	}
	
	/// 添加新英雄
	public void AddHero(DHero hero)
	{
		_heroes.Add(hero);
	}
	
	/// 获取英雄
	public DHero GetHero(int id)
	{
		return _heroes.Find(h => h.id == id);
	}
	
	/// 获取英雄
	public DHero GetHero(Hero hero)
	{
		return _heroes.Find(h => h.hero == hero);
	}
	
	/// 移除英雄
	public void RemoveHero(DHero hero)
	{
		_heroes.Remove(hero);
	}
	
	/// 图形特效列表
	private List<DFX> _fxes = new List<DFX>();
	
	/// 添加新图形特效
	public void AddFX(DFX fx)
	{
		_fxes.Add(fx);
	}
	
	/// 获取图形特效
	public DFX GetFX(int id)
	{
		return _fxes.Find(fx => fx.id == id);
	}
	
	/// 获取图形特效
	public List<DFX> GetFXs(Hero hero)
	{
		return _fxes.FindAll(fx => fx.hero == hero);
	}
	
	/// 移除图形特效
	public void RemoveFX(DFX fx)
	{
		 _fxes.Remove(fx);
	}
	
	/// 清理所有
	public void Clear()
	{
		// Iterates from the end, so entries removed from the list during recycling do not cause
		// others to be skipped.
		for (int i = _fxes.Count - 1; i >= 0; i --)
		{			
			Pool.Recycle(_fxes[i].gameObject);
		}
		
		for (int i = _heroes.Count - 1; i >= 0; i --)
		{			
			Pool.Recycle(_heroes[i].gameObject);
		}
		
		_fxes.Clear();
		_heroes.Clear();
	}
}
