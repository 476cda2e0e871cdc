/// <summary>
/// Allows an action when the base check passes and some enemy's health percent is below
/// healthPercentage, or above it when isLowerDo is false.
/// </summary>
public class SuperActionByTargetHealthAI : ActionAIExtension 
{
	public int healthPercentage;
	
	public bool isLowerDo = true;
	
	public override bool CanExcute(HeroAction action)
	{
		int flag = isLowerDo ? 1 : -1;
		return base.CanExcute(action) && Hero.allHeros.Exists(h => h.teamID != mHero.teamID && (h.health * 100 / h.maxHealth - healthPercentage) * flag < 0);
	}
}
