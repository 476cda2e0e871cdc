/*
 * Renders a hero's skeletal animation through a child camera into a render texture, for use as a
 * UI preview. Awake gives the camera a 512 by 512 temporary texture if it has none, and lists the
 * candidate animation names. CreateAnimationHero loads a hero and spawns it from the pool, and the
 * Play methods drive its animation state, returning to a looping stand after one-shot clips.
 * _heroTplID records which hero is shown: it gates reloads and stale load callbacks, and
 * _RecyleHero resets it to 0 when the hero goes back to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;
using Basic.Managers;

public class HeroAnimationCamera : MonoBehaviour
{
	private Camera _heroCamera;
	public Camera heroCamera
	{
		get
		{
			if ( _heroCamera == null )
			{
				_heroCamera = UIUtil.GetChildByName<Camera>(gameObject, "HeroCamera", true);
			}
			return _heroCamera;
		}
	}

	protected GameObject _mHero;
	protected SkeletonAnimation _mHeroAnimation;
	/// <summary>
	/// Null until a hero object exists. The component is searched once per hero and cached until
	/// _RecyleHero clears it.
	/// </summary>
	protected SkeletonAnimation _heroAnimation
	{
		get
		{
			if ( _mHero != null )
			{
				if ( _mHeroAnimation == null )
				{
					_mHeroAnimation = _mHero.GetComponentInChildren<SkeletonAnimation>();
				}
        		return _mHeroAnimation;
			}
			return null;
		}
	}
	private List<string> _animationName;
	private int _heroTplID;
	private string _animationPlayName;
	
	private void Awake()
	{
		if ( heroCamera.targetTexture == null )
		{
			RenderTexture rt = RenderTexture.GetTemporary(512, 512, 0, RenderTextureFormat.ARGB32);
			rt.anisoLevel = 0;
			rt.filterMode = FilterMode.Bilinear;
			heroCamera.targetTexture = rt;
			
			heroCamera.pixelRect = new Rect(0f, 0f, 512f, 512f);
		}
		
		// Candidate clips for PlayRandAnimation. win is not included; only PlayVictoryAnimation
		// plays it.
		_animationName = new List<string>();
		_animationName.Add(HeroAnimation.stand.ToString());
		_animationName.Add(HeroAnimation.stand1.ToString());
		_animationName.Add(HeroAnimation.walk.ToString());
		_animationName.Add(HeroAnimation.attack.ToString());
		_animationName.Add(HeroAnimation.attack1.ToString());
		_animationName.Add(HeroAnimation.skill.ToString());
	}
	
	private void OnDestroy()
	{
		_RecyleHero();
	}

	private void _RecyleHero()
	{
		_heroTplID = 0;
		_mHeroAnimation = null;
		if ( _mHero != null )
		{
			Pool.Recycle(_mHero);
			_mHero = null;
		}
	}

	public void CreateAnimationHero(int tplId)
	{
		// An inactive object skips loading entirely, and requesting the hero already shown does
		// nothing.
		if ( !gameObject.activeSelf ) return;
		if ( _heroTplID != tplId )
		{
			_RecyleHero();
			
			_heroTplID = tplId;
			// The load completes later. If another id was requested in the meantime, _heroTplID no
			// longer matches, so the stale callback spawns nothing; a disabled component also
			// spawns nothing.
			VersionHelper.instance.LoadHeroAnimation(tplId, () =>
			{
				if ( tplId == _heroTplID  && enabled )
				{
					_mHero = Pool.Get(_heroTplID + "_animation", transform, "ANIMATION");
					_mHero.transform.localScale = Vector3.one * 70;
					
					_heroAnimation.state.SetAnimation(0, HeroAnimation.stand.ToString(), true);
				}
			});
		}
	}

    public void SetHeroSkin(string skinName)
    {
        _heroAnimation.skeleton.SetSkin(skinName);
        _heroAnimation.skeleton.SetSlotsToSetupPose();
    }

    public float PlayRandAnimation()
    {
		if ( _heroAnimation == null ) return 0f;
		
		//随机一个动画
		List<string> names = _animationName.FindAll(name=>_heroAnimation.skeleton.Data.FindAnimation(name) != null);
		_animationPlayName = names[UnityEngine.Random.Range(0, names.Count)]	;
		//添加特殊动画处理，而不是根据动画的名字，例如attack为随机动作，超杀必定播放技能，walk为行走动画需要特殊处理动画
		if ( _animationPlayName == HeroAnimation.walk.ToString() )
		{
			HeroAudioUtil.PlayWalkVoice(_heroTplID);
			_heroAnimation.state.SetAnimation(0, _animationPlayName, true);
			return 0f;
		}
		else if ( _animationPlayName == HeroAnimation.skill.ToString() )
		{
			HeroAudioUtil.PlaySuperActionVoice(_heroTplID);
		}
		
		_heroAnimation.state.SetAnimation(0, _animationPlayName, false);
		_heroAnimation.state.AddAnimation(0, HeroAnimation.stand.ToString(), true, 0f);
		return  _heroAnimation.skeleton.Data.FindAnimation(_animationPlayName).Duration;
    }
	
	public int GetCurrentHeroId()
	{
		return _heroTplID;
	}

    //传入参数，是否播放语音（比如，添加武将跳转模块播放的特定动作，不播放语音, 目前跳转添加武将模块的动作和这里一样，所以list武将详细信息可以不用）
    public void PlayAppointAnimation(bool playAudio = true)
    {
		if ( _heroAnimation == null ) return;

		// Prefers skill, then attack1, then the looping stand. skill plays the super-action voice,
		// and the other two play the walk voice.
		if ( _heroAnimation.skeleton.Data.FindAnimation(HeroAnimation.skill.ToString()) != null )
		{
			if ( playAudio ) HeroAudioUtil.PlaySuperActionVoice(_heroTplID);
			_PlayAppointAnimation(HeroAnimation.skill.ToString(), false);
		}
		else if ( _heroAnimation.skeleton.Data.FindAnimation(HeroAnimation.attack1.ToString()) != null )
		{
			if ( playAudio ) HeroAudioUtil.PlayWalkVoice(_heroTplID);
			_PlayAppointAnimation(HeroAnimation.attack1.ToString(), false);
		}
		else
		{
			if ( playAudio ) HeroAudioUtil.PlayWalkVoice(_heroTplID);
			_heroAnimation.state.SetAnimation(0, HeroAnimation.stand.ToString(), true);
		}
    }
	/// <summary>
	/// A one-shot clip is followed by a queued looping stand, while a looping clip keeps playing.
	/// </summary>
	private void _PlayAppointAnimation(string name, bool isLoop)
	{
		_heroAnimation.state.SetAnimation(0, name, isLoop);
		if ( !isLoop )
		{
			_heroAnimation.state.AddAnimation(0, HeroAnimation.stand.ToString(), true, 0f);
		}
	}

    public void PlayVictoryAnimation()
    {
        StartCoroutine(_PlayVictoryAnimation());
    }

    private IEnumerator _PlayVictoryAnimation()
    {
        _heroAnimation.state.SetAnimation(0, HeroAnimation.win.ToString(), false);
		
		// Waits for the length of the win clip, then restores the looping stand.
		yield return new WaitForSeconds(_heroAnimation.skeleton.Data.FindAnimation(HeroAnimation.win.ToString()).Duration);
		
		_heroAnimation.state.SetAnimation(0, HeroAnimation.stand.ToString(), true);
    }
}
