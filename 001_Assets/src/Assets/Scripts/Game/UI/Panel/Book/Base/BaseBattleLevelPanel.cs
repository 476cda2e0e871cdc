/*
 * Fills a level-detail panel from one BookTurn. UpdateLevelPanel stores the turn, then
 * _UpdateLevelPanel refreshes rewards, enemies, boss view and text in that order, and each step
 * reads the stored _bookTurn. Widgets come from a Layout_BaseBattleLevelPanel found lazily on the
 * same object. _Init wires the fight, close and hero clicks, and _Dispose removes those same three
 * handlers. The fight, close and FightDelegate hooks are empty virtuals for subclasses, and the
 * boss is drawn through a HeroAnimationCamera whose target texture imgHero displays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Config;

public class BaseBattleLevelPanel : Panel
{
    private Layout_BaseBattleLevelPanel _mTheLayout;
    /// <summary>
    /// Looks the layout up on first access and caches it; every widget property below goes through
    /// here.
    /// </summary>
    private Layout_BaseBattleLevelPanel _theLayout
    {
        get
        {
            if (_mTheLayout == null)
            {
                _mTheLayout = GetComponent<Layout_BaseBattleLevelPanel>();
            }
            return _mTheLayout;
        }
    }

    public UILabel txtLevelName { get { return _theLayout.txtLevelName; } }
    public UITextList txtLevelDes { get { return _theLayout.txtLevelDes; } }
    public PhalanxBox rewardPhalanx { get { return _theLayout.rewardPhalanx; } }
    public PhalanxBox enemyPhalanx { get { return _theLayout.enemyPhalanx; } }
    public UIButton btnFight { get { return _theLayout.btnFight; } }
    public UIButton btnClose { get { return _theLayout.btnClose; } }
    public UITexture imgHero { get { return _theLayout.imgHero; } }
    public UILabel txtPhyNeed { get { return _theLayout.txtPhyNeed; } }
    public List<UISprite> Stars { get { return _theLayout.Stars; } }

    protected BookTurn _bookTurn;
    bool _isInit = false;
    protected Vector3 _rewardHomePos;
    protected Vector3 _enemyHomePos;

    HeroAnimationCamera _heroWatcher;

    void Awake()
    {
        // Records the two phalanx start positions before base.Awake runs, so derived classes can
        // read them through the protected fields.
        _rewardHomePos = rewardPhalanx.transform.localPosition;
        _enemyHomePos = enemyPhalanx.transform.localPosition;
        _isInit = false;
        base.Awake();
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnFightClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseClick;
        Pool.GetComponent<UIEventListener>(imgHero).onClick += _OnHeroClick;
        // The hero image stays hidden until _UpdateBoss gives it the camera's render texture.
        imgHero.enabled = false;

        // Every star gets the same sprite name at init.
        for (int i = 0; i < Stars.Count; i++)
        {
            Stars[i].spriteName = "pt_xing_big_2";
        }

        // The animation camera lives on a child named "HeroAnimation" under the hero image; both
        // the hero click and _UpdateBoss depend on it.
        _heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(imgHero.gameObject, "HeroAnimation"));
    }

    protected override void _Dispose()
    {
        // Removes exactly the handlers added in _Init, so repeated init and dispose cycles don't
        // stack duplicate click handlers.
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnFightClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseClick;
        Pool.GetComponent<UIEventListener>(imgHero).onClick -= _OnHeroClick;
    }

    void _OnHeroClick(GameObject go)
    {
        StartCoroutine(_SetAnimationClickEnable());
    }

    IEnumerator _SetAnimationClickEnable()
    {
        // With the collider off, clicks made while the random animation plays are ignored until
        // the coroutine turns it back on.
        imgHero.collider.enabled = false;
        yield return _heroWatcher.PlayRandAnimation();
        imgHero.collider.enabled = true;
    }

    protected virtual void _OnCloseClick(GameObject go)
    {

    }

    protected virtual void _OnFightClick(GameObject go)
    {

    }


    protected virtual void FightDelegate()
    {

    }

    public void UpdateLevelPanel(BookTurn bookturn)
    {
        // A null turn leaves the stored turn and every widget as they were.
        if (bookturn == null) return;

        //record current LevelData
        _bookTurn = bookturn;

        //update UI
        _UpdateLevelPanel(true);
    }

    protected virtual void _UpdateRewards()
    {
        // Keeps only Diamond and Item rewards, one per itemId, and the first occurrence wins:
        // rewards with ids 5, 5, 7 end as 5 and 7.
        List<TurnReward> rewardList = new List<TurnReward>();
        for (int i = 0; i < _bookTurn.turn.itemRewards.Count; i++)
        {
            if (_bookTurn.turn.itemRewards[i].itemType == TurnReward.Type.Diamond || _bookTurn.turn.itemRewards[i].itemType == TurnReward.Type.Item)
            {
                if (!rewardList.Exists((item)=> {
                    return item.itemId == _bookTurn.turn.itemRewards[i].itemId;
                }))
                {
                    rewardList.Add(_bookTurn.turn.itemRewards[i]);
                }
                
            }
        }
        // Expired items are dropped after de-duplication, so count below is the number of icons
        // actually shown.
        _FilterRewards(rewardList);

        int count = rewardList.Count;

        // Resizes the grid to one row of count cells before each cell gets its icon; a count of 0
        // leaves the grid empty.
        rewardPhalanx.Reset(1, count, count);
        for (int i = 0; i < count; i++)
        {
            Pool.GetComponent<ImageIcon>(rewardPhalanx.items[i]).UpdateContent(rewardList[i].itemId, 0);
        }
    }

    protected void _FilterRewards(List<TurnReward> reward)
    {
        // Walks backwards so RemoveAt doesn't shift entries not yet checked; a null or empty list
        // is left alone.
        if (reward != null&&reward.Count>0)
        {
            for (int i=reward.Count-1;i>=0;i--)
            {
                if (ItemManager.instance.IsExpired(reward[i].itemId))
                {
                    reward.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Same expiry filter for a plain list of item ids.
    /// </summary>
    protected void _FilterRewards(List<int> reward)
    {
        if (reward != null && reward.Count > 0)
        {
            for (int i = reward.Count - 1; i >= 0; i--)
            {
                if (ItemManager.instance.IsExpired(reward[i]))
                {
                    reward.RemoveAt(i);
                }
            }
        }
    }


    protected virtual void _UpdateOther()
    {
        // vit is the stamina cost shown for entering the level.
        txtPhyNeed.text = _bookTurn.turn.vit.ToString();

        txtLevelName.text = _bookTurn.turn.sname.ToString();
        // Clearing first keeps the previous turn's description from staying in the list.
        txtLevelDes.Clear();
        txtLevelDes.Add(_bookTurn.turn.desc.ToString());
    }

    protected virtual void _UpdateEnemies()
    {
        // Copies order2 so the boss removal below doesn't change the turn's own list.
        List<HeroDynamicData> tmpHeros = new List<HeroDynamicData>();
        for (int i = 0; i < _bookTurn.turn.order2.Count;i++)
        {
            tmpHeros.Add(_bookTurn.turn.order2[i]);
        }
        // Bosses are left out here because _UpdateBoss shows the boss on its own.
        tmpHeros.RemoveAll((item) =>
        {
            return item.isBoss;
        });

        enemyPhalanx.Reset(1, tmpHeros.Count, tmpHeros.Count);
        for (int i = 0; i < tmpHeros.Count; i++)
        {
            Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]).UpdateContent(tmpHeros[i], false, 0);
        }
    }

    protected virtual void _UpdateBoss(bool playAudio = true)
    {
        // Passes the first boss in order2, or null when there is none.
        _UpdateBoss(_bookTurn.turn.order2.Find((item) =>
        {
            return item.isBoss;
        }), playAudio);
    }

    protected void _UpdateBoss(HeroDynamicData bossData,bool playAudio = true)
    {
        if (bossData!=null)
        {
            // A new animated hero is built only when the boss template differs from the one
            // already on camera, so refreshing the same turn reuses the model.
            if ((_heroWatcher.GetCurrentHeroId() != bossData.tplID))
            {
                _heroWatcher.CreateAnimationHero(bossData.tplID);
            }
        }
        else
        {
            // Without a boss the hint is shown, but the camera still plays and the image is still
            // enabled with whatever hero it already holds.
            Hint.Show("Missing Boss!");
        }
        _heroWatcher.PlayAppointAnimation(playAudio);
        imgHero.mainTexture = _heroWatcher.heroCamera.targetTexture;
        if (!imgHero.enabled)
        {
            imgHero.enabled = true;
        }
    }

    /// <summary>
    /// Rewards, enemies, boss and text are refreshed in sequence, and _isInit is set only after all
    /// four have run.
    /// </summary>
    protected virtual void _UpdateLevelPanel(bool playAudio = true)
    {
        // 掉落 和 政域
        _UpdateRewards();
        _UpdateEnemies();
        _UpdateBoss(playAudio);
        _UpdateOther();
        _isInit = true;
    }
}
