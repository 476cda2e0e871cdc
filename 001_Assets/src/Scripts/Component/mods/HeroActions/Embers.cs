/*
 * Sends three shadow copies of the caster charging to configured points, hitting opposing heroes
 * they pass, and leaves the shadows standing there for a follow-up effect. Attack resets its
 * per-cast lists and collects opponents by realTeamID. It pushes the three destinations further
 * out for every three shadows already in mHero.shadowLists, spawns the shadows at the caster and
 * schedules _OnFX after _fxDelay. _buildShadow moves each shadow with iTween and runs a _hurt loop
 * and a _setAnimation timer over the same travel time. It also configures the OnEmberEffect
 * component on the caster. Shadows join shadowLists only on arrival, which spaces out the next
 * cast's points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 施放技能时，伴随影子冲击的方式
/// </summary>
public class Embers : HeroAction
{
    //影子数量
    private const int _shadowAmount = 3;

    private float _shadowDistance { get { return layout.GetInt("_shadowDistance") * 0.01f; } }
    private string _shadowAnimation { get { return layout.GetString("_shadowAnimation"); } }

    private float _boomRadius { get { return layout.GetInt("_boomRadius") * 0.01f; } }	// 子弹爆炸范围半径

    private SkillPos nextSkill { get { return (SkillPos)layout.GetEnum("nextSkill"); } }
    private float _boomTimer { get { return layout.GetInt("_boomTimer") * 0.01f; } }
    private HeroAnimation boomEmberAni { get { return (HeroAnimation)layout.GetEnum("boomEmberAni"); } }
    private string boomEmberFx { get { return layout.GetString("boomEmberFx"); } }
    private EffectPos boomEmberEffectPos { get { return (EffectPos)layout.GetEnum("boomEmberEffectPos"); } }

    private HeroAnimation _shadowRushAni { get { return (HeroAnimation)layout.GetEnum("_shadowRushAni"); } }
    private HeroAnimation _shadowStandAni { get { return (HeroAnimation)layout.GetEnum("_shadowStandAni"); } }
    
	/// <summary>
	/// posList holds the destinations in shadow order. _shadows and skeletons are filled in the
	/// same order, so index i in each list refers to the same shadow.
	/// </summary>
	private List<Vector3> posList = new List<Vector3>();
	private Vector3 leftPos = Vector3.zero;        // 左边影子到达的目标点
	private Vector3 centerPos = Vector3.zero;       // 中间影子达到的目标点
	private Vector3 rightPos = Vector3.zero;        // 右边影子达到的目标点
    
	private Vector3 _leftPos { get { return layout.GetVector3("_leftPos"); } }
	private Vector3 _centerPos { get { return layout.GetVector3("_centerPos"); } }
	private Vector3 _rightPos { get { return layout.GetVector3("_rightPos"); } }

    /// <summary>
    /// This public field is left holding the last shadow that Attack spawned.
    /// </summary>
    public GameObject shadow;
    private List<GameObject> _shadows = new List<GameObject>();
    private List<SkeletonAnimation> skeletons = new List<SkeletonAnimation>();

	private float _moveTimer { get { return layout.GetInt("_moveTimer") * 0.01f; } }	// 影子冲刺屏幕所需时间
	private string _fx { get { return layout.GetString("_fx"); } }
	private float _moveSpeed { get { return layout.GetInt("_moveSpeed") * 0.01f; } }
	private float _fxDelay { get { return layout.GetInt("_fxDelay") * 0.01f; } }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        _shadows.Clear();
        skeletons.Clear();
        posList.Clear();
        leftPos = _leftPos;
        centerPos = _centerPos;
        rightPos = _rightPos;
        for (int i = 0; i < targets.Count; i++)
        {
            // Clears isHurt on the passed targets, while the shadows damage the opponents gathered
            // below. _hurt relies on this flag to hit a hero once.
            targets[i].isHurt = false;
        }
        List<Hero> oppHeros = new List<Hero>();
        // 获款敌方英雄
        Hero.allHeros.ForEach(delegate(Hero h) 
        {
            if (h.realTeamID != mHero.realTeamID)
            {
                oppHeros.Add(h);
            }
        });

        // 影子大招进来，移动方式改变
        int _amount = 0;
        if(mHero.shadowLists != null)
        {
            // Integer division by 3 counts completed shadow sets. Seven stored shadows give
            // _amount 2, so with a _shadowDistance of 100 each destination moves 2 units along x.
            _amount = mHero.shadowLists.Count / _shadowAmount;
        }
        leftPos += new Vector3(_shadowDistance * _amount, 0, 0);
        centerPos += new Vector3(_shadowDistance * _amount, 0, 0);
        rightPos += new Vector3(_shadowDistance * _amount, 0, 0);

        _SuperActionPause(oppHeros);
        posList.Add(leftPos);
        posList.Add(centerPos);
        posList.Add(rightPos);

        for (int i = 0; i < _shadowAmount; i++)
        {
            shadow = Pool.Get(_shadowAnimation, null, "ANIMATION");
            _shadows.Add(shadow);
            // Shadows are recorded in mHero.shadows right away, separately from shadowLists, which
            // receives them only after they arrive.
            mHero.shadows.Add(shadow);
            // Shadows of the player's own heroes are flipped on x with a scale of -1; all others
            // use unit scale.
            if (mHero.isRealMine)
            {
                shadow.transform.localScale = new Vector3(-1,1,1);
            }
            else
            {
                shadow.transform.localScale = Vector3.one;
            }
	        shadow.transform.position = mHero.matchObject.position;
            SkeletonAnimation _heroAni = shadow.GetComponentInChildren<SkeletonAnimation>();
            skeletons.Add(_heroAni);
            // The rush animation loops until _setAnimation switches the shadow to the stand
            // animation.
            _heroAni.state.SetAnimation(0, _shadowRushAni.ToString(), true);
        }

        // The shadows wait at the caster until this fires, while the cast animation is awaited in
        // parallel.
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, oppHeros,true));

        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false),true));
    }

	// 技能攻击特效
	private void _OnFX(List<Hero> targets)
	{	
		StartCoroutine(_buildShadow(targets));
	}

    private IEnumerator _buildShadow(List<Hero> targets)
    {
        for (int i = 0; i < _shadows.Count; i++)
        {

            // posList always holds three entries. A shadow without a matching entry logs an error
            // and stays where it is.
            if (i < posList.Count)
            {
                float _distance = Vector3.Distance(_shadows[i].transform.position, posList[i]);
                // Travel time comes from speed: a distance of 6 at a _moveSpeed of 300 (3 units
                // per second) takes 2 s. _hurt and _setAnimation use the same 2 s.
                float time = _distance / _moveSpeed;
                
                iTween.MoveTo(_shadows[i], posList[i], time);
                StartCoroutine(this._hurt(_shadows[i], targets, time));
                StartCoroutine(_setAnimation(skeletons[i], time, _shadows[i]));
            }
            else
            {
                Debug.LogError("位置错误");
            }
        }
        
        //影子冲刺回来后的自动释放蓝技能效果脚本
       OnEmberEffect _effect = mHero.matchObject.GetComponent<OnEmberEffect>();

        //如果目标没有某行为，执行添加
        if (_effect == null)
        {
            // An existing component is reused if present. Both branches set the same fields and
            // re-arm canDoEffect, so each cast overwrites the previous settings.
            OnEmberEffect effect = mHero.matchObject.AddComponent<OnEmberEffect>();
            effect.canDoEffect = true;
            effect.AttackAnimation = boomEmberAni;
            effect.attackFx = boomEmberFx;
            effect.EffectPos = boomEmberEffectPos;
            effect.timer = _boomTimer;
            effect.SkillPos = nextSkill;
            effect.radius = _boomRadius;
            effect.thisAction = this;
        }
        else
        { 
            //如果有此行为，重置属性
            _effect.canDoEffect = true;
            _effect.AttackAnimation = boomEmberAni;
            _effect.attackFx = boomEmberFx;
            _effect.EffectPos = boomEmberEffectPos;
            _effect.timer = _boomTimer;
            _effect.SkillPos = nextSkill;
            _effect.radius = _boomRadius;
            _effect.thisAction = this;
        }

		yield return null;
    }

    private IEnumerator _setAnimation(SkeletonAnimation skeleton, float timer, GameObject go)
    {
        yield return StartCoroutine(WaitForSuperAction(timer, true));
        // Because shadows are added on arrival rather than at spawn, a cast started before they
        // land still counts the old total.
        mHero.shadowLists.Add(go);
        skeleton.state.SetAnimation(0, _shadowStandAni.ToString(), true);
    }

    /// <summary>
    /// 伤害模式
    /// </summary>
    private IEnumerator _hurt(GameObject attacker, List<Hero> targets, float time)
    {

        float _time = 0;
        // isOver stays true while the loop should go on. Each pass checks proximity, adds 0.1 to
        // _time and waits 0.1 s, so a 0.35 s trip gives four checks.
        bool isOver = true;
        while (isOver)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                Hero tTarget = this.ConfirmTarget(targets[i]);
                if (tTarget != null && attacker != null)
                {
                    // A hero within 1.5 units of the shadow on x is hit once. isHurt is shared by
                    // the three concurrent loops, so a hero hit by one shadow is skipped by the
                    // others.
                    if (Mathf.Abs(attacker.transform.position.x - tTarget.position.x) < 1.5f && !tTarget.isHurt && tTarget.state != HeroState.DIE)
                    {
                        MatchManager.instance.match.PushEffects(this, new List<Hero>() { tTarget }, 100, mHero.randomIndex);
                        tTarget.isHurt = true;
                    }
                }
            }
            _time = _time + 0.1f;
            if (_time >= time)
            {
                isOver = false;
            }
            yield return StartCoroutine(WaitForSuperAction(0.1f,true));
        }
        // The first loop to finish clears isHurt on all targets. After that, shadows still
        // travelling can hit those heroes again.
        for (int i = 0; i < targets.Count; i++)
        {
            Hero tTarget = this.ConfirmTarget(targets[i]);
            if (tTarget != null)
            {
                tTarget.isHurt = false;
            }
        }
    } 
}
