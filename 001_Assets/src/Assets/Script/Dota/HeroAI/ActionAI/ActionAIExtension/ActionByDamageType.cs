/*
 * Narrows the base check by damage kind. An action with a Damage component passes only if its
 * magic or physical kind is enabled, actions without one skip this filter, and the energy rule
 * still applies.
 */
using UnityEngine;

public class ActionByDamageType : ActionAIExtension
{
 

	public bool isMagicLegal;	

    public bool isPhyLegal;	
    

    public override bool CanExcute(HeroAction action)
    {

        bool bReturn = true;
        Damage damage = action.GetComponent<Damage>();
        if (damage != null)
        {

            bReturn = (damage.isMagic && isMagicLegal) || (!damage.isMagic && isPhyLegal);
        }
        return bReturn && base.CanExcute(action);
    }

}
