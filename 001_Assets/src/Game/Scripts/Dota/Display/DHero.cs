/*
 * Displays one hero. Init takes the hero's animation prefab from the pool by template id; if it is
 * missing, Init shows a placeholder and starts a load that swaps in the real prefab when it
 * completes. _UpdateLocal caches the Spine skeleton, its clip names and the layout anchors that
 * the HUD and effects follow. SetAnimation plays a clip and queues a return to a resting clip,
 * while colour, HSV, scale and active state go to the skeleton, the boss effect and child effects.
 * When an order ends with the hero dead, it releases its health bar, leaves DisplayManager and
 * returns to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class DHero : MonoBehaviour
{
	#region Constants
	public const string NONE_ANIMATION = "None_animation";
	public const string bossFX = "BossFX";
	
	public const string IDLE_ANIMATION = "Idle";
	#endregion
	
	#region Fiels
	public Hero					hero;
	private Layout_HeroAnimation _aHeroAnimation;
	public HealthBar			_healthBar;
	private SkeletonAnimation	_animation;
	private Renderer			_cacheRenderer;
	private bool				_isInMorph;
	private string				_homeSkin = string.Empty;
	
	private List<string>		_animationNames;
	
	private DotaProxy			_proxy;
	
	private SkeletonDataAsset	_asset;
	
	private GameObject			_bossFX;
	#endregion
	
	#region Properties
	public int					id
	{
		get
		{
			return hero.dynamicData.id;
		}
	}
	
	public Transform			topAnchor
	{
		get
		{
			return _aHeroAnimation.top;
		}
	}
	
	public Transform			centerAnchor
	{
		get
		{
			return _aHeroAnimation.center;
		}
	}
	
	public Transform			unitHUDAnchor
	{
		get
		{
			return _aHeroAnimation.unitHUDAnchor;
		}
	}
	
	public Vector3				top
	{
		get
		{
			return _aHeroAnimation.top.position;
		}
	}
	
	public Vector3				center
	{
		get
		{
			return _aHeroAnimation.center.position;
		}
	}
	
	public Vector3				bottom
	{
		get
		{
			return this.transform.position;
		}
	}
	
	/// 获取动画
	public SkeletonAnimation	mAnimation
	{
		get
		{
			return _animation;
		}
	}
	#endregion
	
	#region Public
	
	public void Init()
	{		
		// On a miss, the placeholder is shown and the hero's animation, sound and effect bundles
		// are requested. _OnSkeletonComplete then replaces the placeholder.
		GameObject animationObject = Pool.Get(hero.dynamicData.tplID + "_animation", transform, "ANIMATION");
		if (animationObject == null)
		{
			animationObject = Pool.Get(NONE_ANIMATION, transform, "ANIMATION");
			_UpdateLocal(animationObject);
			VersionHelper.instance.LoadHeroAnimationWithFXAndSFX(_GetIdWithSFXAndFX(), _OnSkeletonComplete);
		}
		else
		{
			_UpdateLocal(animationObject);
		}
		
		if (hero.isBoss)
		{
			_bossFX = _AppendFX(bossFX, true);
		}
		
		_proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		_proxy.onCurrentOrderOver += _proxy_onCurrentOrderOver;
	}
	
	private string[]			_GetIdWithSFXAndFX()
	{
		List<string> id = new List<string>();
		// Keys are a prefix plus the template id; for example, template 101 gives
		// ANIMATION_101_animation, HEROSFX_101 and HEROFX_101.
		id.Add("ANIMATION_" + hero.baseData.tplID + "_animation");
		id.Add("HEROSFX_" + hero.baseData.tplID);
		id.Add("HEROFX_" + hero.baseData.tplID);
		
		return id.ToArray();
	}
	
	private void			_OnSkeletonComplete()
	{
		if (hero != null)
		{
			// The placeholder goes back to the pool before the real prefab is taken. The health
			// bar is then repointed, because its old anchor belonged to the placeholder.
			Pool.Recycle(_aHeroAnimation.gameObject);
			
			GameObject animationObject = Pool.Get(hero.baseData.tplID + "_animation", transform, "ANIMATION");
			_UpdateLocal(animationObject);
			if (_healthBar != null)
			{
				_healthBar.followTransform = unitHUDAnchor;
			}
		}
	}
	
	private void			_UpdateLocal(GameObject go)
	{
		_aHeroAnimation = go.GetComponent<Layout_HeroAnimation>();
		
		_animation = go.GetComponentInChildren<SkeletonAnimation>();
		
		if (_animation != null)
		{
			_cacheRenderer = _animation.renderer;
			_asset = _animation.skeletonDataAsset;
			_animationNames = _animation
				.skeleton
				.Data
				.Animations
				.ConvertAll<string>(it=>it.Name);
			
			// FlipX is set directly from isFacingRight, so the skeleton's unflipped artwork counts
			// as facing left.
			_animation.skeleton.FlipX = hero.isFacingRight;
			SetAnimation(hero.heroAnimation.ToString(), false);
		}
	}
	
	private void			_OnAudioChange()
	{
		if (audio != null)
			audio.mute = Audio.musicActive;
	}
	
	private void			_proxy_onCurrentOrderOver()
	{
		// Only a dead hero is torn down. The handler unsubscribes first, so a later order end does
		// not act on the pooled object.
		if (hero.state == HeroState.DEAD)
		{
			_proxy.onCurrentOrderOver -= _proxy_onCurrentOrderOver;
			if (_healthBar != null)
			{
				Pool.Recycle(_healthBar.gameObject);
				_healthBar = null;
			}
			DisplayManager.instance.RemoveHero(this);
			Pool.Recycle(this.gameObject);
		}
	}
	
	private void			Start()
	{
		_healthBar = Pool.GetUI<HealthBar>("GUI_HeroUnitHUD");
		_healthBar.hero = hero;
		// The bar follows the layout's HUD anchor, and _OnSkeletonComplete updates it when the
		// layout is replaced.
		_healthBar.followTransform = unitHUDAnchor;
	}

	private GameObject			_AppendFX(string fxName, bool asChild)
	{
		// asChild parents the effect to the hero so it moves with it; otherwise the effect is only
		// placed at the hero's current position.
		GameObject go = asChild ? Pool.Get(fxName, transform) : Pool.Get(fxName, transform.position, Quaternion.identity);
		go.AddComponent<DAppendFX>();
		return go;
	}
	#endregion
	
	#region Method	
	
	public void TurnFace()
	{
		if (_animation != null)
		{
			_animation.skeleton.FlipX = !_animation.skeleton.FlipX;
		}
	}
	
	/// 设置动作
	public void SetAnimation(string animationName, bool loop)
	{
		// The clip must exist in the skeleton data and also appear in the cached name list; if
		// either check fails, the call does nothing.
		if (_animation.state.Data.SkeletonData.FindAnimation(animationName) == null)
		{
			Log.Warning(hero.baseData.tplID + " no find animation : " + animationName);
			return;
		}
		if (_animationNames != null && _animationNames.Contains(animationName))
		{
			// The victory loop ignores the loop argument and uses the layout's own setting.
			if (animationName == HeroAnimation.WIN_LOOP.ToString())
			{
				_SetAnimation(animationName, _aHeroAnimation.isLoopVictory);
			}
			else
			{
				_SetAnimation(animationName, loop);
				
				// A one-shot clip other than BORN is followed by NORMAL while the hero is alive,
				// or DEAD otherwise. The follow-up is queued on track 0 with no delay.
				if (!loop && animationName != HeroAnimation.BORN.ToString())
				{
					if (hero.state == HeroState.ALIVE)
					{
						_AddAnimation(HeroAnimation.NORMAL.ToString (), true);
					}
					else
					{
						_AddAnimation(HeroAnimation.DEAD.ToString(), true);
					}
				}
			}
		}
	}

	private void				_SetAnimation(string animationName, bool loop)
	{
		if (_animation.skeleton.Data.FindAnimation(animationName) != null)
		{
			_animation.state.SetAnimation(0, animationName, loop);
		}
	}
	
	private void				_AddAnimation(string animationName, bool loop)
	{
		if (_animation.skeleton.Data.FindAnimation(animationName) != null)
		{
			_animation.state.AddAnimation(0, animationName, loop, 0);
		}
	}
	
	/// 设置动画是否激活
	public void SetAnimationActive(bool isActive)
	{
		if (_animation != null)
		{
			_animation.gameObject.SetActive(isActive);
		}
		
		if (_bossFX != null)
		{
			_bossFX.SetActive(isActive);
		}
		
		// Includes inactive effects so that hidden ones can be shown again, but toggles only those
		// flagged activeWithAnimation.
		DFX[] fxes = gameObject.GetComponentsInChildren<DFX>(true);
		if (fxes != null && fxes.Length > 0)
		{
			for (int i = 0; i < fxes.Length; i++)
			{
				   if (fxes[i].activeWithAnimation)
				   {
					fxes[i].gameObject.SetActive(isActive);
				   }
			}
		}
	}
	
	/// 设置动画颜色
	public void SetAnimationColor(Color color)
	{
		if (_animation != null)
		{
			_animation.skeleton.R = color.r;
			_animation.skeleton.G = color.g;
			_animation.skeleton.B = color.b;
			_animation.skeleton.A = color.a;
		}
	}
	
	/// 设置动画HSV颜色
	public void SetAnimationHSV(Vector3 hsv)
	{
		if (_animation != null)
		{
			_animation.H = hsv.x;
			_animation.S = hsv.y;
			_animation.V = hsv.z;
		}
	}

	/// 设置动画速度
	public void SetAnimationTimeScale(float timeScale)
	{
		if (_animation != null)
		{
			_animation.timeScale = timeScale;
		}
	}
	
	/// 设置位置
	public void SetPosition(Vector3 position)
	{
		transform.position = position;
	}
	
	/// 设置动画大小
	public void SetScale(float scale)
	{
		transform.localScale = Vector3.one * scale;
		// Every particle system under the hero is scaled through a ParticleScaler, which is added
		// on first use.
		_ScaleParticles(scale);
	}
	
	/// 伸缩子节点粒子大小
	private void _ScaleParticles(float scale)
	{
		var particles = gameObject.GetComponentsInChildren<ParticleSystem>(true);
		foreach (var p in particles)
		{
			ParticleScaler particleScaler = p.GetComponent<ParticleScaler>();
			if (particleScaler == null)
			{
				particleScaler = p.gameObject.AddComponent<ParticleScaler>();
			}
			particleScaler.SetScale(scale);
		}
	}
	
	/// 英雄掩埋
	public void Burial()
	{
		if (_animation != null)
		{
			StartCoroutine(_Burial());
		}
	}
	
	private IEnumerator _Burial()
	{
		// Waits 2 s, then fades alpha linearly from 1 to 0 over 1 s of frame time (at 0.5 s alpha
		// is 0.5). It then hides the animation and its effects.
		yield return new WaitForSeconds(2);
		float time = 0;
		float duration = 1;
		while (time < duration)
		{
			time += Time.deltaTime;
			float a = Mathf.Lerp(1, 0, time / duration);
			_animation.skeleton.A = a;
			yield return null;
		}
		SetAnimationActive(false);
	}
	
	/// 骨骼
	public void Skeleton(string asset, Hero actor)
	{		
		if (_animation != null)
		{
			// A non-empty asset takes skeleton data from a pooled prefab's mAnimation child,
			// looked up first in the actor's effect group and then as tplID/asset. An empty asset
			// restores the data cached in _asset.
			if (!string.IsNullOrEmpty(asset))
			{
				GameObject go = null;
				if (!string.IsNullOrEmpty(asset))
				{
					go = Pool.Get(asset, "HEROFX_" + actor.baseData.tplID);
					
					if (go == null)
					{
						go = Pool.Get(actor.baseData.tplID + "/" + asset, "HEROFX");
					}
				}
				if (go != null)
				{
					SkeletonAnimation ani = UIUtil.GetChildByName<SkeletonAnimation>(go, "mAnimation");
					if (ani != null && ani.skeletonDataAsset != null)
					{
						_animation.skeletonDataAsset = ani.skeletonDataAsset;
					}
					// The prefab serves only as a source of skeleton data, so it is destroyed
					// rather than recycled.
					Destroy(go);
				}
			}
			else
			{
				_animation.skeletonDataAsset = _asset;
			}
			
			// Resetting both assets and the component rebuilds the skeleton from the new data,
			// starting on Idle.
			_animation.skeletonDataAsset.atlasAsset.Reset();
			_animation.skeletonDataAsset.Reset();
			_animation.AnimationName = IDLE_ANIMATION;
			_animation.Reset();
		}
	}
	
	#endregion
	
	private void OnDestroy()
	{
		_proxy.onCurrentOrderOver -= _proxy_onCurrentOrderOver;
		
		if (_healthBar != null)
		{
			Pool.Recycle(_healthBar.gameObject);
		}
		
		_healthBar = null;
		
		hero = null;
		
		_proxy = null;
		
		_asset = null;
	}
	
	/// 当回合播放结束,如果英雄不死亡,那么5秒后自动死亡
	public void AutoDieInTheFuture()
	{
		StartCoroutine(_AutoDieInTheFuture());
	}
	
	/// 自动死亡协同方法
	private IEnumerator _AutoDieInTheFuture()
	{
		// After 5 s, if the current order is still not over, the hero's match object is cleaned
		// and the display is removed and destroyed outright rather than pooled.
		yield return new WaitForSeconds(5f);
		if (_proxy != null && !_proxy.isCurrentOrderOver)
		{
			if (hero != null && hero.matchObject != null)
			{
				hero.matchObject.Clean();
				hero.matchObject.Destroy();
			}
			DisplayManager.instance.RemoveHero(this);
			Destroy(this.gameObject);
		}
	}
}
