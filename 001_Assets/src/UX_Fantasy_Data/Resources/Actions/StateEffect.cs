/*
 * Base for effects that can rewrite a hero's state through Change, follow the order-over rule, and
 * end when the hero that applied them dies.
 */
using UnityEngine;

public abstract class StateEffect : HeroEffect{

    /// <summary>
    /// 受任何状态的影响方法
    /// </summary>
    public abstract HeroState Change(HeroState state);

    /// <summary>
    /// 为false时,需要手动调用Destroy方法
    /// </summary>
    public bool destroyOnOrderOver = true;
    /// <summary>
    /// 当施加者死亡时，自己销毁
    /// </summary>
    public bool destroyOnActorDie = false;
    /// <summary>
    /// 施予效果的对象
    /// </summary>
    public Hero actor;

    protected override void _Start() {
        base._Start();
        // destroyOnOrderOver is copied once here, so it must be set before _Start.
        isDestroyOnOrderOver = destroyOnOrderOver;
        // destroyOnActorDie and actor are read in both _Start and _Destroy, so neither may change
        // between them.
        if (destroyOnActorDie) {
            actor.die += actor_die;
        }
    }

    void actor_die() {
        MatchBehavior.Destroy(this);
    }

    protected override void _Destroy() {
        if (destroyOnActorDie) {
            actor.die -= actor_die;
        }
        base._Destroy();
    }
}
