/// <summary>
/// Adds an OnPreDieDoAction holding the hero's action whose skill position matches the layout.
/// </summary>
public class SpawnOnPreDieDoAction : SpawnPassiveAbility {

    protected override void _Spawned() {
        OnPreDieDoAction effect = matchObject.AddComponent<OnPreDieDoAction>();
        effect.action = mHero.actions.Find(a => (int)a.skillPos == layout.GetEnum("action"));
    }
}
