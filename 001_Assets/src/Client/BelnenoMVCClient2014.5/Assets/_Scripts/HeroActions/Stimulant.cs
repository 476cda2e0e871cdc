/*
 * Lets a hero trade part of its current health for two timed property buffs on itself. Attack
 * bails out when the hero's grade is below gradeNeed, or when the hero already carries a
 * HeroPropertyEffect it applied itself, so the buffs never stack. Otherwise it sets canStimulant
 * and schedules _changeHeroProperty after _fxDelay. A later callback clears canStimulant again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ������� 2017-10-19
/// </summary>

public class Stimulant : HeroAction
{
    int gradeNeed           { get { return layout.GetInt("gradeNeed"); } }// ��Ҫ�ȼ�����
    EffectPos _fxPos        { get { return (EffectPos)layout.GetEnum("_fxPos"); } }// �̶�����Ч�Ĺ̶���
    string _fx              { get { return layout.GetString("_fx"); } }// �̶�����Ч����
    HeroProperty  effct1    { get { return (HeroProperty)layout.GetEnum("effct1"); } }//Ч����㲢����
    HeroProperty effct2     { get { return (HeroProperty)layout.GetEnum("effct2"); } }//Ч����㲢����
    float baseValue1        { get { return layout.GetInt("baseValue1")*.01f; } }//��������1
    float baseValue2        { get { return layout.GetInt("baseValue2") *.01f; } }//��������2
    float detalValue1        { get { return layout.GetInt("detalValue1") * .01f; } }//��������1
    float detalValue2        { get { return layout.GetInt("detalValue2") * .01f; } }//��������2
    float baseTime          { get { return layout.GetInt("baseTime") * .01f; } }//����ʱ��
    float detalTime          { get { return layout.GetInt("detalTime") * .01f; } }//�ȼ��ӳ�ʱ��
    float _fxDelay { get { return layout.GetInt("_fxDelay") * .01f; } }//�������
    float _descHealthPercent { get { return layout.GetInt("_descHealthPercent") * .01f; } }//���ļ���Ѫ���ٷֱ�
    protected override IEnumerator Attack(List<Hero> targets)
    {
        if (mHero.grade < gradeNeed)
        {
            yield return null;//�ȼ�������
        }
        else
        {
            List<HeroPropertyEffect> hpes = mHero.GetComponents<HeroPropertyEffect>();
            // Any HeroPropertyEffect whose attacker is this hero counts, including ones from its
            // other actions.
            if (hpes.Exists(
                delegate (HeroPropertyEffect a)
                { return a.attacker == mHero; }))//��⵱ǰ�����������ʩ����ĸ������Ƿ����
            {
                mHero.state = HeroState.ATTACK;
                yield return null;
            }
            else
            {
                mHero.canStimulant = true;//���������־
                // targets[0] is read here, so the list must be non-empty even though _OnFx ignores
                // the hero it is given.
                StartCoroutine(WaitForSuperAction(_fxDelay, _OnFx,targets[0]));
            }

        }

    }
    void _OnFx(Hero target) 
    {
        StartCoroutine(_changeHeroProperty());
    }

    IEnumerator _changeHeroProperty()
    {
        // The cost is a truncated share of current health: 800 health with a layout value of 25
        // loses 200.
        mHero.health -= (int)(mHero.health * _descHealthPercent);//����Ѫ���ٷֱ�
        HeroPropertyEffect effect1 = mHero.AddEffect<HeroPropertyEffect>();
        // Only the first effect carries the FX.
        effect1.fx = _fx;
        effect1.fxPos = _fxPos;
        effect1.property = effct1;
        // Values are truncated after scaling: baseValue1 1000, detalValue1 250 and level 3 give 10
        // + 7.5, stored as 17.
        effect1.value =(int)(baseValue1 +  detalValue1 * level);
        effect1.isDestroyWhenHeroDie = true;
        effect1.actor = mHero;
        effect1.lifeTime = baseTime + detalTime * level;
        effect1.attacker = mHero;
        HeroPropertyEffect effect2 = mHero.AddEffect<HeroPropertyEffect>();
        effect2.property = effct2;
        effect2.value = (int)(baseValue2  + detalValue2 * level);
        effect2.isDestroyWhenHeroDie = true;
        effect2.actor = mHero;
        effect2.lifeTime = baseTime + detalTime * level;
        effect2.attacker = mHero;
        mHero.state = HeroState.READY;
        // canStimulant is cleared only after a wait longer than the buffs' lifetime by a fixed
        // extra amount.
        StartCoroutine(WaitForSuperAction(baseTime + detalTime * level + 18, ResetStimulant, mHero));
        yield return null;
    }
    public void ResetStimulant(Hero target)
    {
        target.canStimulant = false;
    }
}
