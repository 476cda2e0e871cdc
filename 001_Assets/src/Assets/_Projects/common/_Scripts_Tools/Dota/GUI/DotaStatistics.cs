/*
 * Fills a damage statistics panel for both teams from the DotaProxy held by the facade. _Init
 * first finds the largest hurtOther value among my heroes and the current opponents. It then sizes
 * each Phalanx to one slot per hero and gives every slot's HeroPhoto its hero and every
 * HeroStatisticsItem that hero's damage with the shared maximum, so both sides are scaled against
 * the same peak. Clicking close sends the panel back to Pool, and _Dispose removes the click
 * handler that _Init added.
 */
using UnityEngine;
using PureMVC.Patterns;

public class DotaStatistics : Panel
{
	Layout_DotaStatistics _mLayout;
	Layout_DotaStatistics _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_DotaStatistics>(); } return _mLayout; } }
	public UIButton btnClose { get { return _layout.btnClose; } }
	public Phalanx phxMyHero { get { return _layout.phxMyHero; } }
	public Phalanx phxOppHero { get { return _layout.phxOppHero; } }

	protected override void _Init()
	{
		DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		int i = 0;
		// The maximum starts at 0, so with empty lists or no damage dealt every item gets a
		// maximum of 0.
		int maxDamage = 0;
		foreach(HeroData item in proxy.myHeroes)
		{
			if(item.dynamicData.other.hurtOther > maxDamage) maxDamage = item.dynamicData.other.hurtOther;
		}
		foreach(HeroData item in proxy.currentOppHeroes)
		{
			if(item.dynamicData.other.hurtOther > maxDamage) maxDamage = item.dynamicData.other.hurtOther;
		}
		phxMyHero.Reset(proxy.myHeroes.Count, 1, proxy.myHeroes.Count);
		i = 0;
		// Slot i takes the hero at position i in list order, so photo and damage bar in one slot
		// always describe the same hero.
		foreach(HeroData item in proxy.myHeroes)
		{
			phxMyHero.Get<HeroPhoto>(i).UpdateContent(item);
			phxMyHero.Get<HeroStatisticsItem>(i).UpdateContent(item.dynamicData.other.hurtOther, maxDamage);
			i ++;
		}

		phxOppHero.Reset(proxy.currentOppHeroes.Count, 1, proxy.currentOppHeroes.Count);
		i = 0;
		foreach(HeroData item in proxy.currentOppHeroes)
		{
			phxOppHero.Get<HeroPhoto>(i).UpdateContent(item);
			phxOppHero.Get<HeroStatisticsItem>(i).UpdateContent(item.dynamicData.other.hurtOther, maxDamage);
			i ++;
		}
		
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
    }

	void _OnClickBtnClose(GameObject go)
	{
		Pool.Recycle( gameObject );
	}
	
	protected override void _Dispose()
	{
		// This matches the += in _Init, so a recycled panel that is set up again does not fire the
		// close handler twice.
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
    }
}
