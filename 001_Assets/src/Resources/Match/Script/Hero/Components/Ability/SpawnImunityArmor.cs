/// <summary>
/// Adds an ImunityArmor to the match object with the magic, physical and no-duration flags and the
/// extra immunity list from the layout, and a lifetime that grows with skill level.
/// </summary>
public class SpawnImunityArmor : SpawnPassiveAbility {

	public EffectPos fxPos {
		get { return (EffectPos)layout.GetEnum ("fxPos"); }
	}

	public string fx {
		get{ return layout.GetString ("fx"); }
	}

	public int baseLifeTime {
		get { return layout.GetInt ("baseLifeTime"); }
	}

	public int lifeTimeByLv {
		get { return layout.GetInt ("lifeTimeByLv"); }
	}

	public bool isMagic {
		get { return layout.GetBool ("isMagic"); }
	}

	public bool isPhy {
		get { return layout.GetBool ("isPhy"); }
	}

	public bool isNoDuration {
		get { return layout.GetBool ("isNoDuration"); }
	}

    protected override void _Spawned() {
	
        ImunityArmor armor = matchObject.AddComponent<ImunityArmor>();
        armor.fxPos = fxPos;
        armor.fx = fx;
        // Lifetime is stored in hundredths of a second: 300 + 50 * 2 at level index 2 gives 4
        // seconds.
        armor.lifeTime = (baseLifeTime + lifeTimeByLv * levelIndex) * 0.01f;
        armor.isMagic = isMagic;
        armor.isPhy = isPhy;
        armor.isNoDuration = isNoDuration;
        armor.extImunity = layout.GetEnums("extImunity");
        armor.actor = mHero;
    }
}
