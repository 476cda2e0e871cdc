/*
 * Frame items for effects, screen shake and sound; each class fixes its Type through the base
 * constructor and only stores the values it is given, without checks. FFXBirth and FMFXBirth carry
 * an effect's id along with what to create, while FFXDie, FFXOccor and FMFXMotion name effects by
 * id alone.
 */
using UnityEngine;

// A hero effect: a prefab (fx) or an fx name looked up in the owner's bundles, placed at fxPos on hero.
public class FFXBirth : FDataItem
{
    public int id;
    public Hero owner;
    public GameObject fx;
    public string fxName;
    public EffectPos fxPos;
    public Hero hero;
    public bool isDestroyWhenOrderOver;
    public bool activeWithAnimation;

    /// <summary>
    /// Prefab form: fx is set and fxName stays null.
    /// </summary>
    public FFXBirth(int id, Hero owner, GameObject fx, EffectPos fxPos, Hero hero, bool isDestroyWhenOrderOver, bool activeWithAnimation) : this(id, owner, fxPos, hero, isDestroyWhenOrderOver, activeWithAnimation)
    {
        this.fx = fx;
    }

    /// <summary>
    /// Name form: fxName is set and fx stays null.
    /// </summary>
    public FFXBirth(int id, Hero owner, string fxName, EffectPos fxPos, Hero hero, bool isDestroyWhenOrderOver, bool activeWithAnimation) : this(id, owner, fxPos, hero, isDestroyWhenOrderOver, activeWithAnimation)
    {
        this.fxName = fxName;
    }

    /// <summary>
    /// Private, so each FFXBirth is made through one of the two public forms, which share these
    /// fields.
    /// </summary>
    private FFXBirth(int id, Hero owner, EffectPos fxPos, Hero hero, bool isDestroyWhenOrderOver, bool activeWithAnimation) : base(Type.FFXBirth)
    {
        this.id = id;
        this.owner = owner;
        this.fxPos = fxPos;
        this.hero = hero;
        this.isDestroyWhenOrderOver = isDestroyWhenOrderOver;
        this.activeWithAnimation = activeWithAnimation;
    }
}

public class FFXDie : FDataItem
{
    public int[] ids;

    public FFXDie(params int[] ids) : base(Type.FFXDie)
    {
        // null becomes an empty array, so a reader can loop over ids without a null check.
        this.ids = ids ?? new int[0];
    }
}

public class FFXOccor : FDataItem
{
    public int id;

    public FFXOccor(int id) : base(Type.FFXOccor)
    {
        this.id = id;
    }
}

// A move effect of an action: fx spawned at position; args are the move effect's own parameters.
public class FMFXBirth : FDataItem
{
    public int id;
    public HeroAction heroAction;
    public Hero hero;
    public string fx;
    public Vector3 position;
    public object[] args;

    public FMFXBirth(int id, HeroAction heroAction, string fx, Vector3 position, params object[] args) : base(Type.FMFXBirth)
    {
        this.id = id;
        this.heroAction = heroAction;
        // The hero is taken from the action's mHero and is null when no action is given.
        this.hero = heroAction != null ? heroAction.mHero : null;
        this.fx = fx;
        this.position = position;
        // null args become an empty array.
        this.args = args ?? new object[0];
    }
}

// A running move effect turns to a new target (ejection).
public class FMFXMotion : FDataItem
{
    public int id;
    public object[] args;

    public FMFXMotion(int id, params object[] args) : base(Type.FMFXMotion)
    {
        this.id = id;
        // As in FMFXBirth, null args become an empty array.
        this.args = args ?? new object[0];
    }
}

public class FSFX : FDataItem
{
    public int heroID;
    public string clip;

    public FSFX(int heroID, string clip) : base(Type.FSFX)
    {
        this.heroID = heroID;
        this.clip = clip;
    }
}

public class FShake : FDataItem
{
    public float shake;
    public float duration;
    public float interval;

    /// <summary>
    /// The three values are stored as given; no range is checked here.
    /// </summary>
    public FShake(float shake, float duration, float interval) : base(Type.FShake)
    {
        this.shake = shake;
        this.duration = duration;
        this.interval = interval;
    }
}

public class FAudio : FDataItem
{
    public bool isOn;

    public FAudio(bool isOn) : base(Type.FAudio)
    {
        this.isOn = isOn;
    }
}
