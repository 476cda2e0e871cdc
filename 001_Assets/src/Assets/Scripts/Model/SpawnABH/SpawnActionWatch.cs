/*
 * On spawn, attaches an ActionWatch to the match object, set with the skill position and maximum
 * count read from the layout keys watchAction and maxCount.
 */
using UnityEngine;

public class SpawnActionWatch : SpawnPassiveAbility
{ 
    public SkillPos skillPos { get { return (SkillPos)layout.GetEnum("watchAction"); } }
    public int maxCount { get { return layout.GetInt("maxCount"); } }
    protected override void _Spawned()
    {
        ActionWatch actionWatch = matchObject.AddComponent<ActionWatch>();
        actionWatch.watchAction = skillPos;
        actionWatch.maxCount = maxCount;
    }

	
}
