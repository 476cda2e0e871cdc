/*
 * Groups the items of one frame number; each item's Type is fixed at construction, so a reader can
 * tell which subclass it holds before using it.
 */
using System.Collections.Generic;

// The display events of one match frame; MatchManager fills it, FrameDataCmd plays it.
public class FData
{
    public int frame;
    public List<FDataItem> data = new List<FDataItem>();
}

public abstract class FDataItem
{
    public enum Type
    {
        FAnimation,
        FAnimationActive,
        FAnimationColor,
        FAnimationHSV,
        FAnimationTimeScale,
        FAnimationSkeleton,
        FBirth,
        FBurial,
        FDie,
        FFloating,
        FFloatText,
        FFXBirth,
        FFXDie,
        FFXOccor,
        FMFXBirth,
        FMFXMotion,
        FPosition,
        FScale,
        FSFX,
        FTurnFace,
        FMorph,
        FCombo,
        FShake,
        FAudio,
    }

    /// <summary>
    /// Readonly: set only through the base constructor each subclass calls.
    /// </summary>
    public readonly Type type;

    protected FDataItem(Type type)
    {
        this.type = type;
    }
}

// An item about one hero.
public abstract class FHeroItem : FDataItem
{
    /// <summary>
    /// Public and settable; the constructor only fills it first.
    /// </summary>
    public Hero hero;

    protected FHeroItem(Type type, Hero hero) : base(type)
    {
        this.hero = hero;
    }
}
