/*
 * Splices extra hero actions into the list the caller passes to Apply, looking each one up by
 * skill position in the hero's own actions. With the default lifeTime of -1 the effect removes
 * itself after its first insertion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InsertHeroActions : HeroEffect
{
    bool _hasSetAction;
    int _actionIndex;

    // insert configure
    public List<int> insertActionList = new List<int>();

    public float lifeTime = -1f;

    public bool isStaticActionIndex;

    public bool hasSetAction
    {
        get
        {
            return this._hasSetAction;
        }
    }

    protected override void _Start()
    {
        base._Start();

        if (this.lifeTime > 0)
            StartCoroutine(this._Wake());
    }


    IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, this.lifeTime);
        Destroy(this);
    }

    public void Apply(List<HeroAction> oldActionList, ref int insertIndex, ref int currentIndex)
    {
        if (!this._hasSetAction)
        {
            int oldInsertIndex = insertIndex;

            this._actionIndex = insertIndex;
            // currentIndex grows by one however many actions are inserted, and insertIndex is left
            // as it was because the loop advances a local copy. Example: insertIndex 5 and
            // insertActionList {2, 3} put the action at position 2 at index 5 and the one at 3 at
            // index 6; positions with no matching action are skipped.
            currentIndex += 1;

            for (int i = 0; i < this.insertActionList.Count; i++)
            {
                HeroAction action = this.mHero.actions.Find(a => (int)a.skillPos == this.insertActionList[i]);
                if (action != null)
                    oldActionList.Insert(oldInsertIndex++, action);
            }

            if (this.lifeTime == -1)
            {
                Destroy(this); // 只执行一次
            }
            else
            {
                this._hasSetAction = true;
            }
        }
        else if (this.isStaticActionIndex)
        {
            insertIndex = this._actionIndex; 
        }
    }
}

/// <summary>
/// 总是会触发一次普通攻击
/// </summary>
public class AlwaysDoNormalAction : InsertHeroActions
{
    /// <summary>
    /// Configured before base._Start. Unless lifeTime is changed from -1, the effect removes itself
    /// after its first Apply, so the static index only matters with another lifeTime.
    /// </summary>
    protected override void _Start()
    {
        this.isStaticActionIndex = true;
        this.insertActionList.Add(-1);
        base._Start();
    }
}
