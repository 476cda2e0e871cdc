/*
 * Plain data records, one class per kind of change to a hero in a match frame. Each constructor
 * passes its own Type tag and the hero to FHeroItem and stores its arguments, so a reader can
 * switch on the tag and cast to the matching class. The records hold no logic: QteEffect, for
 * example, builds an FFloatText with the damage and hands it to
 * MatchManager.instance.PushFrameData.
 */
using UnityEngine;

public class FAnimation : FHeroItem
{
    public HeroAnimation animation;
    public bool isLoop;

    public FAnimation(Hero hero, HeroAnimation animation, bool isLoop) : base(Type.FAnimation, hero)
    {
        this.animation = animation;
        this.isLoop = isLoop;
    }
}

public class FAnimationActive : FHeroItem
{
    public bool isActive;

    public FAnimationActive(Hero hero, bool isActive) : base(Type.FAnimationActive, hero)
    {
        this.isActive = isActive;
    }
}

public class FAnimationColor : FHeroItem
{
    public Color color;

    public FAnimationColor(Hero hero, Color color) : base(Type.FAnimationColor, hero)
    {
        this.color = color;
    }
}

public class FAnimationHSV : FHeroItem
{
    public Vector3 hsv;

    public FAnimationHSV(Hero hero, Vector3 hsv) : base(Type.FAnimationHSV, hero)
    {
        this.hsv = hsv;
    }
}

public class FAnimationTimeScale : FHeroItem
{
    public float timeScale;

    public FAnimationTimeScale(Hero hero, float timeScale) : base(Type.FAnimationTimeScale, hero)
    {
        this.timeScale = timeScale;
    }
}

// asset null: back to the hero's own skeleton.
public class FAnimationSkeleton : FHeroItem
{
    public string asset;
    public Hero actor;

    public FAnimationSkeleton(Hero hero, string asset, Hero actor) : base(Type.FAnimationSkeleton, hero)
    {
        this.asset = asset;
        this.actor = actor;
    }
}

public class FBirth : FHeroItem
{
    public Color color;

    public FBirth(Hero hero, Color color) : base(Type.FBirth, hero)
    {
        this.color = color;
    }
}

public class FBurial : FHeroItem
{
    public FBurial(Hero hero) : base(Type.FBurial, hero)
    {
    }
}

public class FDie : FHeroItem
{
    public bool isSummoned;

    public FDie(Hero hero, bool isSummoned) : base(Type.FDie, hero)
    {
        this.isSummoned = isSummoned;
    }
}

public class FFloating : FHeroItem
{
    public bool isFloating;

    public FFloating(Hero hero, bool isFloating) : base(Type.FFloating, hero)
    {
        this.isFloating = isFloating;
    }
}

public class FPosition : FHeroItem
{
    public Vector3 position;

    public FPosition(Hero hero, Vector3 position) : base(Type.FPosition, hero)
    {
        this.position = position;
    }
}

public class FScale : FHeroItem
{
    public float scale;

    public FScale(Hero hero, float scale) : base(Type.FScale, hero)
    {
        this.scale = scale;
    }
}

public class FTurnFace : FHeroItem
{
    public FTurnFace(Hero hero) : base(Type.FTurnFace, hero)
    {
    }
}

public class FMorph : FHeroItem
{
    public FMorph(Hero hero) : base(Type.FMorph, hero)
    {
    }
}

public class FCombo : FHeroItem
{
    public FCombo(Hero hero) : base(Type.FCombo, hero)
    {
    }
}

// Floating text over a hero: a number (content null) or a text key of OTManager (content, forOT its arguments)
// or a ready text (notOT).
public class FFloatText : FHeroItem
{
    public FloatTextType ftType;
    public string content;
    /// <summary>
    /// Only the number constructor sets intContent and isMagic; the text constructor leaves them at
    /// 0 and false.
    /// </summary>
    public int intContent;
    public bool isMagic;
    /// <summary>
    /// Neither constructor sets notOT, so it stays false unless the creator assigns it after
    /// construction.
    /// </summary>
    public bool notOT;
    public string[] forOT;

    /// <summary>
    /// Text form: content is a text key or a ready text, and forOT holds the extra arguments given
    /// after it.
    /// </summary>
    public FFloatText(Hero hero, FloatTextType ftType, string content, params string[] forOT) : base(Type.FFloatText, hero)
    {
        this.ftType = ftType;
        // A null content becomes empty here, so content is null only for records built by the
        // number constructor, which never sets it; that null is what marks the number case.
        this.content = content ?? string.Empty;
        // With no trailing arguments, params already gives an empty array; an explicit null
        // argument is replaced so readers can always loop over forOT.
        this.forOT = forOT ?? new string[0];
    }

    /// <summary>
    /// Number form: content and forOT both stay null, so a hit of 120 gives intContent 120 and no
    /// text.
    /// </summary>
    public FFloatText(Hero hero, FloatTextType ftType, int intContent, bool isMagic = false) : base(Type.FFloatText, hero)
    {
        this.ftType = ftType;
        this.intContent = intContent;
        this.isMagic = isMagic;
    }
}
