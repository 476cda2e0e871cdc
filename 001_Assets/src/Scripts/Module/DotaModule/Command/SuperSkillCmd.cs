/*
 * Runs a live hero's super action when its energy is full, after setting the hero's SimpleAI time
 * close to zero. With less energy, the hero with template 10051 uses its second-position skill
 * instead. Other heroes act only when their super action is a Qigong or an IceCrash.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
public class SuperSkillCmd : SimpleCommand
{
	public SuperSkillCmd()
	{}
	public override void Execute ( INotification notification)
    {
		Hero hero = notification.Body as Hero;
		// Bodies that are null or not a Hero, and dead heroes, are ignored.
		if (hero != null && hero.state != HeroState.Dead)
		{
			if(hero.baseData.tplID == 10051)
			{
				if (hero.energy >= hero.maxEnergy)
				{
					HeroAction heroaction = hero.actions.Find(a=>a.isSuperAction);
					SimpleAI simpleAi = hero.GetComponent<SimpleAI>();
					simpleAi.time = 0.01f;
					heroaction.Do();
				}
				else
				{
					HeroAction otherActions = hero.actions.Find(a=>a.skillPos == SkillPos.Second);
					otherActions.Do();
				}
			}
			else
			{
				HeroAction heroaction = hero.actions.Find(a=>a.isSuperAction);
				//愤怒满了 继主动技能
				if (hero.energy >= hero.maxEnergy)
				{
					SimpleAI simpleAi = hero.GetComponent<SimpleAI>();	
					simpleAi.time = 0.0f;
					heroaction.Do();
				}
				else if(heroaction is Qigong)
				{
					(heroaction as Qigong).Excute();
					return;
				}
				//冰晶重击异步执行
				else if(heroaction is IceCrash)
				{
					(heroaction as IceCrash).Excute();
					return;
				}
			}
		}
    }
}
