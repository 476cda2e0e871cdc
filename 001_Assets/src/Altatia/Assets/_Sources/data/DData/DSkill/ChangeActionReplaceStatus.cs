using UnityEngine;
using Basic;

/// <summary>
/// 修改技能组是否允许替换和被替换；
/// attacker.actions将被遍历，满足条件的技能组将被设置为目标值0,1
/// 
/// </summary>
public class ChangeActionReplaceStatus : PartialHitEffect
{

	/// <summary>
	/// 是否修改被替换性
	/// </summary>
	/// <value><c>true</c> if do reset be replaced; otherwise, <c>false</c>.</value>
	bool _doResetBeReplaced { get { return layout.GetBool( "doResetBeReplaced");} }
	/// <summary>
	/// 要修改的技能
	/// </summary>
	/// <value>The target skill.</value>
	SkillPos _resetBeReplacedSkill { get { return (SkillPos)layout.GetEnum( "resetBeReplacedSkill");} }
	/// <summary>
	/// 将被设置的值
	/// </summary>
	/// <value>The target valude.</value>
	int _resetBeReplacedStatus { get { return layout.GetBool( "resetBeReplacedStatus")?1:0;} }
	
	
	
	/// <summary>
	/// 是否修改替换性
	/// </summary>
	/// <value><c>true</c> if do reset replaced; otherwise, <c>false</c>.</value>
	bool _doResetReplaced { get { return layout.GetBool( "doResetReplaced");} }
	/// <summary>
	/// 要修改的技能
	/// </summary>
	/// <value>The target skill.</value>
	SkillPos _resetReplacedSkill { get { return (SkillPos)layout.GetEnum( "resetReplacedSkill");} }
	/// <summary>
	/// 将被设置的值
	/// </summary>
	/// <value>The target valude.</value>
	int _resetReplacedStatus { get { return layout.GetBool( "resetReplacedStatus")?1:0; } }
	
	
	protected override void _Start()
	{
		base._Start();
	}
	
	protected override void _Destroy()
	{
		base._Destroy();
	}
	
	protected override void _Apply (Hero attacker, Hero target, int discount)
	{
		//我的所有技能将被检查
		if(attacker != null)
		{
			if(_doResetBeReplaced)
			{
				var heroAction = attacker.actions.FindAll( (it) => it.skillPos == _resetBeReplacedSkill);
				if(heroAction != null && heroAction.Count > 0)
				{
					foreach(var a in heroAction)
					{
						//记录当前值
						a.resetBeReplaced = _resetBeReplacedStatus;
						//互斥
						if(_resetBeReplacedStatus == 1)
						{
							a.resetReplaced = 0;
						}
					}
				}
			}
			
			
			if(_doResetReplaced)
			{
				var heroAction = attacker.actions.FindAll( (it) => it.skillPos == _resetReplacedSkill);
				if(heroAction != null && heroAction.Count > 0)
				{
					foreach(var a in heroAction)
					{
						//记录当前值
						a.resetReplaced = _resetReplacedStatus;
						//互斥
						if(_resetReplacedStatus == 1)
						{
							a.resetBeReplaced = 0;
						}
					}
				}
			}
		}
	}
}
