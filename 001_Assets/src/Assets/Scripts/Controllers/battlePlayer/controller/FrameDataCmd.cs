/*
 * Applies a batch of battle frame events to the on-screen scene. Execute reads an FData from the
 * notification body and hands each item, in list order, to a handler picked by its type tag. Most
 * handlers look up the display object for a logical hero or effect through DisplayManager and drop
 * the item when none is registered, so events for objects not yet born or already removed do
 * nothing. Birth handlers create display objects and register them with DisplayManager (heroes
 * through AddHero, pooled effects through AddFX), which is what later position, animation, occur
 * and die items depend on to find them. Effect prefabs and sound clips are looked up first in a
 * per-template group and then under a template-id path in a shared group.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Components.UI;
using Basic.Managers;
using UnityEngine;
using System.Collections.Generic;

public class FrameDataCmd : SimpleCommand
{
    /// <summary>
    /// Items run strictly in the order of fData.data, so a birth item earlier in the same batch
    /// makes its object findable by later items in that batch. Each item is cast with as to the
    /// class that matches its tag, and unknown tags fall to default and are ignored.
    /// </summary>
    public override void Execute(INotification notification)
    {
        // The body must be an FData; any other body leaves fData null and the foreach throws.
        FData fData = notification.Body as FData;
        foreach (FDataItem item in fData.data)
        {
            switch (item.type)
            {
                case FDataItem.Type.FAnimation:
                    _FAnimation(item as FAnimation);
                    break;
                case FDataItem.Type.FAnimationActive:
                    _FAnimationActive(item as FAnimationActive);
                    break;
                case FDataItem.Type.FAnimationColor:
                    _FAnimationColor(item as FAnimationColor);
                    break;
                case FDataItem.Type.FAnimationHSV:
                    _FAnimationHSV(item as FAnimationHSV);
                    break;
                case FDataItem.Type.FAnimationTimeScale:
                    _FAnimationTimeScale(item as FAnimationTimeScale);
                    break;
                case FDataItem.Type.FBirth:
                    _FBirth(item as FBirth);
                    break;
                case FDataItem.Type.FBurial:
                    _FBurial(item as FBurial);
                    break;
                case FDataItem.Type.FDie:
                    _FDie(item as FDie);
                    break;
                case FDataItem.Type.FFloating:
                    _FFloating(item as FFloating);
                    break;
                case FDataItem.Type.FFloatText:
                    _FFloatText(item as FFloatText);
                    break;
                case FDataItem.Type.FFXBirth:
                    _FFXBirth(item as FFXBirth);
                    break;
                case FDataItem.Type.FFXDie:
                    _FFXDie(item as FFXDie);
                    break;
                case FDataItem.Type.FFXOccor:
                    _FFXOccor(item as FFXOccor);
                    break;
                case FDataItem.Type.FMFXBirth:
                    _FMFXBirth(item as FMFXBirth);
                    break;
                case FDataItem.Type.FMFXMotion:
                    _FMFXMotion(item as FMFXMotion);
                    break;
                case FDataItem.Type.FPosition:
                    _FPosition(item as FPosition);
                    break;
                case FDataItem.Type.FScale:
                    _FScale(item as FScale);
                    break;
                case FDataItem.Type.FSFX:
                    _FSFX(item as FSFX);
                    break;
                case FDataItem.Type.FTurnFace:
                    _FTurnFace(item as FTurnFace);
                    break;
                case FDataItem.Type.FMorph:
                    _FMorph(item as FMorph);
                    break;
                case FDataItem.Type.FCombo:
                    _FCombo(item as FCombo);
                    break;
                case FDataItem.Type.FShake:
                    _FShake(item as FShake);
                    break;
                case FDataItem.Type.FAnimationSkeleton:
                    _FAnimationSkeleton(item as FAnimationSkeleton);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Forwards a motion event to an ejection effect that is already alive. The effect is found by
    /// id and must carry a DEjection component, which _FMFXBirth adds for M_Ejection effects;
    /// otherwise nothing happens. The first argument is passed on as a Hero, and becomes null if it
    /// is not one.
    /// </summary>
    void _FMFXMotion(FMFXMotion fMFXMotion)
    {
        DFX f = DisplayManager.instance.GetFX(fMFXMotion.id);
        if (f != null)
        {
            DEjection e = f.GetComponent<DEjection>();
            if (e != null)
            {
                e.Motion(fMFXMotion.args[0] as Hero);
            }
        }
    }

    /// <summary>
    /// Shakes the scene held by the DotaMediator, passing the shake amount, duration and interval
    /// through unchanged.
    /// </summary>
    void _FShake(FShake fShake)
    {
        DotaMediator mediator = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;

        mediator.scene.Shake(fShake.shake, fShake.duration, fShake.interval);
    }

    void _FCombo(FCombo fCombo)
    {
        DotaMediator mediator = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;

    }

    /// <summary>
    /// Summoned heroes skip the fight drop flow: their display object stops animating and schedules
    /// its own removal, and nothing happens if no display object exists. Any other death is
    /// announced as FIGHT_DROP with the logical hero as body.
    /// </summary>
    void _FDie(FDie fDie)
    {
        if (fDie.isSummoned)
        {
            DHero dHero = DisplayManager.instance.GetHero(fDie.hero);
            if (dHero != null)
            {
                dHero.SetAnimationActive(false);
                dHero.AutoDieInTheFuture();
            }
        }
        else
        {
            SendNotification("FIGHT_DROP", fDie.hero);
        }
    }

    /// <summary>
    /// Keeps a Floating component on the hero's animation object in step with isFloating. Adding
    /// only when it is absent and destroying only when it is present means repeated identical
    /// events neither stack components nor destroy twice.
    /// </summary>
    void _FFloating(FFloating fFloating)
    {
        DHero dHero = DisplayManager.instance.GetHero(fFloating.hero);
        if (dHero != null && dHero.mAnimation != null)
        {
            Floating f = dHero.mAnimation.GetComponent<Floating>();
            if (f == null && fFloating.isFloating)
            {
                dHero.mAnimation.gameObject.AddComponent<Floating>();
            }
            else if (f != null && !fFloating.isFloating)
            {
                Object.Destroy(f);
            }
        }
    }

    /// <summary>
    /// Spawns a moving effect for a hero. The prefab is looked up as fx in the group
    /// HEROFX_&lt;tplID&gt;, then as &lt;tplID&gt;/&lt;fx&gt; in HEROFX, at the item's position
    /// with no rotation. When both the effect and the hero's display exist, the effect gets a DFX
    /// registered under the item's id. The kind of M_MoveEffect on the prefab then decides which
    /// driver component is added and how args is read, and args must match that kind.
    /// </summary>
    void _FMFXBirth(FMFXBirth fMFXBirth)
    {
        GameObject e = null;
        if (!string.IsNullOrEmpty(fMFXBirth.fx))
        {
            e = Pool.Get(fMFXBirth.fx, fMFXBirth.position, Quaternion.identity, "HEROFX_" + fMFXBirth.hero.baseData.tplID);
            if (e == null)
            {
                e = Pool.Get(fMFXBirth.hero.baseData.tplID + "/" + fMFXBirth.fx, fMFXBirth.position, Quaternion.identity, "HEROFX");
            }
        }

        DHero dHero = DisplayManager.instance.GetHero(fMFXBirth.hero);
        // Assigned before any null check, so a failed lookup or an empty fx name overwrites the
        // hero's previous effect reference with null.
        fMFXBirth.hero.Effect = e;
        if (e != null && dHero != null)
        {
            /* DFX */
            DFX f = e.AddComponent<DFX>();
            // The arguments keep the order used in _FFXBirth: id, the hero as both target and
            // owner, true where _FFXBirth passes isDestroyWhenOrderOver, a flag set only when the
            // hero's current action is a super action, and false where _FFXBirth passes
            // activeWithAnimation.
            f.Init(
                fMFXBirth.id,
                fMFXBirth.hero,
                fMFXBirth.hero,
                true,
                fMFXBirth.hero.mAction != null && fMFXBirth.hero.mAction.isSuperAction,
                false
            );
            DisplayManager.instance.AddFX(f);

            /* M Move Effect */
            M_MoveEffect g = e.GetComponent<M_MoveEffect>();
            // Most driver kinds first shift the effect by the hero's center anchor offset. Here
            // args must be two Vector3 values and then two floats: unboxing casts require the
            // exact boxed type, so a boxed int or double in a float slot throws
            // InvalidCastException.
            if (g is M_BallisticProjectile)
            {
                e.transform.localPosition += dHero.centerAnchor.localPosition;

                DBallisticProjectile m;
                m = e.AddComponent<DBallisticProjectile>();
                m.Init(fMFXBirth.heroAction);
                m.Shoot(
                    (Vector3)fMFXBirth.args[0],
                    (Vector3)fMFXBirth.args[1],
                    (float)fMFXBirth.args[2],
                    (float)fMFXBirth.args[3]
                );
            }
            else if (g is M_Chain)
            {
                e.transform.localPosition += dHero.centerAnchor.localPosition;

                DChain n;
                n = e.AddComponent<DChain>();
                n.Init(fMFXBirth.heroAction);
                n.Do(
                    fMFXBirth.args[0] as List<Hero>,
                    (float)fMFXBirth.args[1],
                    (bool)fMFXBirth.args[2]
                );
            }
            else if (g is M_ChainHome)
            {
                e.transform.localPosition += dHero.centerAnchor.localPosition;

                DChainHome n;
                n = e.AddComponent<DChainHome>();
                n.Init(fMFXBirth.heroAction);
                n.Do(
                    fMFXBirth.args[0] as List<Hero>,
                    (float)fMFXBirth.args[1]
                );
            }
            else if (g is M_ChainRepeat)
            {
                e.transform.localPosition += dHero.centerAnchor.localPosition;

                DChainRepeat n = e.AddComponent<DChainRepeat>();
                n.Init(fMFXBirth.heroAction);
                n.Do(
                    fMFXBirth.args[0] as List<Hero>,
                    (float)fMFXBirth.args[1],
                    (int)fMFXBirth.args[2]
                );
            }
            else if (g is M_Liner)
            {
                DLiner l;
                l = e.AddComponent<DLiner>();
                l.Init(fMFXBirth.heroAction);
                if (fMFXBirth.args[1] is Vector3)
                {
                    l.MoveTo(fMFXBirth.args[0] as Hero, (Vector3)fMFXBirth.args[1] + Vector3.zero, (float)fMFXBirth.args[2]);
                }
                else
                {
                    e.transform.localPosition += dHero.centerAnchor.localPosition;

                    l.MoveTo(fMFXBirth.args[0] as Hero, (float)fMFXBirth.args[1], (bool)fMFXBirth.args[2]);
                }
            }
            else if (g is M_DelayShower)
            {
                DDelayShower l;
                l = e.AddComponent<DDelayShower>();
                l.Init(fMFXBirth.heroAction);
                l.Do();
            }
            else if (g is M_Ejection)
            {
                e.transform.localPosition += dHero.centerAnchor.localPosition;

                DEjection n;
                n = e.AddComponent<DEjection>();
                n.Init(fMFXBirth.heroAction);
                n.Do(fMFXBirth.args[0] as Hero, (float)fMFXBirth.args[1]);
            }
            else if (g is M_EjectDieDelay)
            {
                DEjectDieDelay n;
                n = e.AddComponent<DEjectDieDelay>();
                n.Init(fMFXBirth.heroAction);
            }
            else if (
                fMFXBirth.args.Length > 1 &&
                fMFXBirth.args[0] is Hero &&
                fMFXBirth.args[1] is EffectPos)
            {
                switch ((EffectPos)(int)fMFXBirth.args[1])
                {
                    case EffectPos.Top:
                        e.transform.position += dHero.topAnchor.localPosition;
                        break;
                    case EffectPos.Center:
                        e.transform.position += dHero.centerAnchor.localPosition;
                        break;
                    case EffectPos.Bottom:
                        break;
                    case EffectPos.TopInHero:
                        e.transform.position += dHero.topAnchor.localPosition;
                        e.transform.parent = dHero.gameObject.transform;
                        break;
                    case EffectPos.CenterInHero:
                        e.transform.position += dHero.centerAnchor.localPosition;
                        e.transform.parent = dHero.gameObject.transform;
                        break;
                    case EffectPos.BottomInHero:
                        e.transform.parent = dHero.gameObject.transform;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                DMoveEffect m;
                m = e.AddComponent<DMoveEffect>();
                m.Init(fMFXBirth.heroAction);
            }
        }
    }

    /// <summary>
    /// Fires the occur step of a live effect found by id; ids that are not registered are ignored.
    /// </summary>
    void _FFXOccor(FFXOccor fFXOccor)
    {
        DFX f = DisplayManager.instance.GetFX(fFXOccor.id);
        if (f != null)
        {
            f.Occor();
        }
    }

    /// <summary>
    /// Each listed effect is removed from DisplayManager before its GameObject goes back to the
    /// pool, so later lookups by that id find nothing. Missing ids are skipped, and an empty array
    /// does nothing.
    /// </summary>
    void _FFXDie(FFXDie fFXDie)
    {
        for (int i = 0; i < fFXDie.ids.Length; i++)
        {
            DFX f = DisplayManager.instance.GetFX(fFXDie.ids[i]);
            if (f != null)
            {
                DisplayManager.instance.RemoveFX(f);
                Pool.Recycle(f.gameObject);
            }
        }
    }

    /// <summary>
    /// Spawns a placed effect. Items without an owner or owner data are dropped, because the name
    /// lookups need the owner's template id. A direct fx reference takes priority over fxName, and
    /// fxName is tried in HEROFX_&lt;tplID&gt; and then as &lt;tplID&gt;/&lt;fxName&gt; in HEROFX.
    /// Placement uses the hero's world top, center or bottom point, and the InHero cases also
    /// parent the effect to the hero. If the hero has no display object, the effect is still
    /// registered but is not moved.
    /// </summary>
    void _FFXBirth(FFXBirth fFXBirth)
    {
        if (fFXBirth.owner == null || fFXBirth.owner.baseData == null)
        {
            return;
        }

        GameObject f = null;
        if (fFXBirth.fx != null)
        {
            f = Pool.Get(fFXBirth.fx);
        }
        else if (!string.IsNullOrEmpty(fFXBirth.fxName))
        {
            f = Pool.Get(fFXBirth.fxName, "HEROFX_" + fFXBirth.owner.baseData.tplID);
            if (f == null)
            {
                f = Pool.Get(fFXBirth.owner.baseData.tplID + "/" + fFXBirth.fxName, "HEROFX");
            }
        }

        if (f != null)
        {
            DHero dHero = DisplayManager.instance.GetHero(fFXBirth.hero);
            if (dHero != null)
            {
                switch (fFXBirth.fxPos)
                {
                    case EffectPos.Top:
                        f.transform.position = dHero.top;
                        break;
                    case EffectPos.Center:
                        f.transform.position = dHero.center;
                        break;
                    case EffectPos.Bottom:
                        f.transform.position = dHero.bottom;
                        break;
                    case EffectPos.TopInHero:
                        f.transform.position = dHero.top;
                        f.transform.parent = dHero.gameObject.transform;
                        break;
                    case EffectPos.CenterInHero:
                        f.transform.position = dHero.center;
                        f.transform.parent = dHero.gameObject.transform;
                        break;
                    case EffectPos.BottomInHero:
                        f.transform.position = dHero.bottom;
                        f.transform.parent = dHero.gameObject.transform;
                        break;
                    default:
                        break;
                }
            }

            DFX dFX = f.AddComponent<DFX>();
            dFX.Init(
                fFXBirth.id,
                fFXBirth.hero,
                fFXBirth.owner,
                fFXBirth.isDestroyWhenOrderOver,
                false,
                fFXBirth.activeWithAnimation
            );
            DisplayManager.instance.AddFX(dFX);
        }
    }

    /// <summary>
    /// content chooses the path. null shows intContent as a number with isMagic. An empty string
    /// shows nothing. Other text is shown as given when notOT is set, and otherwise is first passed
    /// through OTManager.Get with forOT; both text paths pass false for the last flag.
    /// </summary>
    void _FFloatText(FFloatText fFloatText)
    {
        if (fFloatText.content == null)
        {
            FloatText.Show(fFloatText.hero, fFloatText.ftType, fFloatText.intContent, fFloatText.isMagic);
        }
        else if (!string.IsNullOrEmpty(fFloatText.content))
        {
            if (fFloatText.notOT)
            {
                FloatText.Show(fFloatText.hero, fFloatText.ftType, fFloatText.content, false);
            }
            else
            {
                FloatText.Show(fFloatText.hero, fFloatText.ftType, OTManager.Get(fFloatText.content, fFloatText.forOT), false);
            }
        }
    }

    /// <summary>
    /// Like the other per-hero setters below, this drops the event when the hero has no display
    /// object.
    /// </summary>
    void _FPosition(FPosition fPosition)
    {
        DHero dHero = DisplayManager.instance.GetHero(fPosition.hero);
        if (dHero != null)
        {
            dHero.SetPosition(fPosition.position);
        }
    }

    void _FScale(FScale fScale)
    {
        DHero dHero = DisplayManager.instance.GetHero(fScale.hero);
        if (dHero != null)
        {
            dHero.SetScale(fScale.scale);
        }
    }

    /// <summary>
    /// The clip is tried in HEROSFX_&lt;heroID&gt;, then as &lt;heroID&gt;/&lt;clip&gt; in HEROSFX,
    /// and PlayClip receives whatever the second lookup returns. A null or empty clip name plays
    /// nothing.
    /// </summary>
    void _FSFX(FSFX fSFX)
    {
        if (!string.IsNullOrEmpty(fSFX.clip))
        {
            AudioClip o = Resourcer.Get<AudioClip>("HEROSFX_" + fSFX.heroID, fSFX.clip);
            if (o == null)
            {
                o = Resourcer.Get<AudioClip>("HEROSFX", fSFX.heroID + "/" + fSFX.clip);
            }

            Audio.PlayClip(o);
        }
    }

    void _FTurnFace(FTurnFace fTurnFace)
    {
        DHero dHero = DisplayManager.instance.GetHero(fTurnFace.hero);
        if (dHero != null)
        {
            dHero.TurnFace();
        }
    }

    /// <summary>
    /// The animation value goes through ToString, so SetAnimation receives a string rather than the
    /// value itself.
    /// </summary>
    void _FAnimation(FAnimation fAnimation)
    {
        DHero dHero = DisplayManager.instance.GetHero(fAnimation.hero);
        if (dHero != null)
        {
            dHero.SetAnimation(fAnimation.animation.ToString(), fAnimation.isLoop);
        }
    }

    void _FAnimationActive(FAnimationActive fAnimationActive)
    {
        DHero dHero = DisplayManager.instance.GetHero(fAnimationActive.hero);
        if (dHero != null)
        {
            dHero.SetAnimationActive(fAnimationActive.isActive);
        }
    }

    void _FAnimationColor(FAnimationColor fAnimationColor)
    {
        DHero dHero = DisplayManager.instance.GetHero(fAnimationColor.hero);
        if (dHero != null)
        {
            dHero.SetAnimationColor(fAnimationColor.color);
        }
    }

    void _FAnimationHSV(FAnimationHSV fAnimationHSV)
    {
        DHero dHero = DisplayManager.instance.GetHero(fAnimationHSV.hero);
        if (dHero != null)
        {
            dHero.SetAnimationHSV(fAnimationHSV.hsv);
        }
    }

    void _FAnimationTimeScale(FAnimationTimeScale fAnimationTimeScale)
    {
        DHero dHero = DisplayManager.instance.GetHero(fAnimationTimeScale.hero);
        if (dHero != null)
        {
            dHero.SetAnimationTimeScale(fAnimationTimeScale.timeScale);
        }
    }

    /// <summary>
    /// Buries the display hero and returns every effect that DisplayManager lists for that hero to
    /// the pool. Nothing happens if the hero has no display object.
    /// </summary>
    void _FBurial(FBurial fBurial)
    {
        DHero dHero = DisplayManager.instance.GetHero(fBurial.hero);
        if (dHero != null)
        {
            dHero.Burial();
            List<DFX> fXs = DisplayManager.instance.GetFXs(fBurial.hero);
            foreach (DFX item in fXs)
            {
                Pool.Recycle(item.gameObject);
            }
        }
    }

    /// <summary>
    /// Builds the display for a newly born hero. A new GameObject named &lt;tplID&gt;_anim gets a
    /// DHero bound to the logical hero, which is initialized, placed at the hero's position, tinted
    /// and registered, so later items can find it. The skin is applied from base data. For a
    /// summoned hero whose Summoned component has isNotTheSame false, the skin is then set again
    /// from the hero itself.
    /// </summary>
    void _FBirth(FBirth fBirth)
    {
        GameObject o = new GameObject(fBirth.hero.baseData.tplID + "_anim");
        HeroData data = HeroManager.instance.GetHeroByPetid(fBirth.hero.baseData.tplID);

        DHero dHero = o.AddComponent<DHero>();
        dHero.hero = fBirth.hero;
        dHero.Init();
        dHero.transform.position = fBirth.hero.position;
        dHero.SetAnimationColor(fBirth.color);
        DisplayManager.instance.AddHero(dHero);

        HeroManager.instance.ChangeHeroSkin(o, fBirth.hero.baseData);

        if (dHero.hero.GetComponent<Summoned>() != null && !dHero.hero.GetComponent<Summoned>().isNotTheSame)
        {
            HeroManager.instance.SetHeroSkin(o, dHero.hero);
        }
    }

    /// <summary>
    /// Passes the asset and actor straight to the display hero.
    /// </summary>
    void _FAnimationSkeleton(FAnimationSkeleton fAnimationSkeleton)
    {
        DHero dHero = DisplayManager.instance.GetHero(fAnimationSkeleton.hero);
        if (dHero != null)
        {
            dHero.Skeleton(fAnimationSkeleton.asset, fAnimationSkeleton.actor);
        }
    }

    void _FMorph(FMorph fMorph)
    {
    }
}
