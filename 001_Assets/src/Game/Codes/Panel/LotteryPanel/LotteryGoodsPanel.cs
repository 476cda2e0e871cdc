/*
 * Plays the reveal of one lottery draw. _Init takes a box effect from the pool, tweens its
 * position and scale, sizes the background, hooks the buttons and hides them. One second later,
 * _UpdateLotteryGoods reads the drawn items and lottery id from LotteryGoodsDownManager, shows the
 * price of a repeat draw and lays out a centered grid. _ShowLotteryGoods then reveals the cells
 * with a growing delay. For each hero it stops in _ShowHero until the hero card animation reports
 * that it has finished. _DelayShowAllButton finally shows the buttons, starts any pending tutorial
 * and, on the Facebook platform, offers to share the new heroes.
 */
using Basic.Components.UI;
using Basic.Entity;
using Basic.Manager;
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Xft;
using Object = UnityEngine.Object;

public class LotteryGoodsPanel : Panel
{
    private Layout_LotteryGoodsPanel _mLayout;

    private Layout_LotteryGoodsPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_LotteryGoodsPanel>();
            }
            return _mLayout;
        }
    }
    public PhalanxBox m_GoodsBox
    {
        get
        {
            return _layout.m_GoodsBox;
        }
    }

    public Vector2 m_Vec2InitPosition
    {
        get
        {
            return _layout.m_Vec2InitPosition;
        }
    }
    public Vector2 m_Vec2Spacing
    {
        get
        {
            return _layout.m_Vec2Spacing;
        }
    }

    public UIButton m_btnEnter
    {
        get
        {
            return _layout.m_btnEnter;
        }
    }
    public UIButton m_btnAgain
    {
        get
        {
            return _layout.m_btnAgain;
        }
    }

    public UILabel Againtext
    {
        get
        {
            return _layout.Againtext;
        }
    }

    public UISprite m_spCostIcon
    {
        get
        {
            return _layout.m_spCostIcon;
        }
    }
    public UILabel m_labCostNum
    {
        get
        {
            return _layout.m_labCostNum;
        }
    }
    public UISprite m_backGround
    {
        get
        {
            return _layout.m_backGround;
        }
    }
    public Vector3 vec3BoxPosition
    {
        get
        {
            return _layout.vec3BoxPosition;
        }
    }
    public Vector3 vec3BoxScale
    {
        get
        {
            return _layout.vec3BoxScale;
        }
    }

    public float fBoxMoveDurationTime
    {
        get
        {
            return _layout.fBoxMoveDurationTime;
        }
    }

    public float fBoxScaleDurationTime
    {
        get
        {
            return _layout.fBoxScaleDurationTime;
        }
    }
    public GameObject m_objAllButton
    {
        get
        {
            return _layout.m_objAllButton;
        }
    }
    private const string GOLDICON = "goldicon";
    
    /// <summary>
    /// The lottery id of the draw on screen, saved in _UpdateLotteryGoods and sent again when Again
    /// is clicked.
    /// </summary>
    private int _iLotteryGoodsId;
    private GameObject m_ObjBox;
    /// <summary>
    /// The running reveal delay in seconds. It grows by 0.15 per cell, drops to 0 after each hero
    /// pause and gains 0.5 before the buttons appear.
    /// </summary>
    private float m_fShowDelayTime;

    private List<LotteryGoodsItem> m_ItemList;
    private List<lotteryItem> _downGoodsList;
    private List<GoodsEntity> m_ItemGoods;
    private List<HeroData> m_NewHeroList;
    /// <summary>
    /// The goods type that marks a hero card. Cells of this type go through the hero reveal rather
    /// than a plain drop.
    /// </summary>
    private const int HERO_TYPE = 6;
    private const int MAX_COL_NUM = 5;
    private GameObject againCost;

    private Vector3 _btnEnterPos;

    protected override void _Init() {
        if (null == againCost)
        {
            againCost = UIUtil.GetChildByName<Transform>(gameObject, "AgainCost").gameObject;
        }
        // The enter button's layout position is saved so _DelayShowAllButton can put it back after
        // centering it on x 0 for some draws.
        _btnEnterPos = m_btnEnter.gameObject.transform.localPosition;
        int lotteryId = LotteryGoodsDownManager.Instance.LotteryId;
        string lotteryPrefabName = ((lotteryId == (int)LotteryId.SPECIAL
            || lotteryId == (int)LotteryId.INTERSTELLAR_ITEM_SINGLE)
            ? "FX_Lottery_bronze" : "FX_Lottery_bronze");
        // The panel holds this pooled box until _Dispose, or until Again is clicked, returns it to
        // the pool.
        m_ObjBox = Pool.GetUI(lotteryPrefabName);
        TweenPosition.Begin(m_ObjBox, fBoxMoveDurationTime, vec3BoxPosition);
        TweenScale.Begin(m_ObjBox, fBoxScaleDurationTime, vec3BoxScale);
        SkeletonAnimation skeletonAnimation = m_ObjBox.GetComponentInChildren<SkeletonAnimation>();

        // The skeleton is reset so that a box reused from the pool plays its animation from the
        // start.
        if (skeletonAnimation)
        {
            skeletonAnimation.Reset();
        }
        
        // The background covers the panel's maximum size plus the mask offset, with each axis cut
        // down to a whole number.
        Vector2 temp = _GetMaxSize() + _maskOffset;
        m_backGround.width = (int)temp.x;
        m_backGround.height = (int)temp.y;
        
        var enter_clickListener = Pool.GetComponent<UIEventListener>(m_btnEnter);
        enter_clickListener.onClick += _OnClickEnter;
        var again_clickListener = Pool.GetComponent<UIEventListener>(m_btnAgain);
        again_clickListener.onClick += _OnClickAgain;
        // The buttons stay hidden until _DelayShowAllButton runs after the last cell.
        m_objAllButton.SetActive(false);
        m_fShowDelayTime = 0;
        // The draw results are read one second later, in Show, not here.
        StartCoroutine(Show());
    }

    IEnumerator Show() {
        yield return new WaitForSeconds(1f);
        _UpdateLotteryGoods();
    }


    protected override void _Dispose()
    {
        var enter_clickListener = Pool.GetComponent<UIEventListener>(m_btnEnter);
        enter_clickListener.onClick -= _OnClickEnter;
        var again_clickListener = Pool.GetComponent<UIEventListener>(m_btnAgain);
        again_clickListener.onClick -= _OnClickAgain;
        // Resetting the grid to zero rows, columns and items makes the next open start from an
        // empty grid.
        m_GoodsBox.Reset(0, 0, 0);
        Pool.Recycle(m_ObjBox);
    }

    private void _OnClickAgain(GameObject go)
    {
        LotteryGoodsTplItem goodsTplItem = LotteryGoodsManager.Instance.GetLotteryGoodsById((LotteryId)_iLotteryGoodsId);
        if (goodsTplItem == null)
            Log.Error("No find the lottery goods by ID : " + _iLotteryGoodsId);
        if (m_ObjBox != null)
        {
            Pool.Recycle(m_ObjBox);
        }
        // Only coin and diamond costs are checked against the player's balance. For example, a
        // coin cost of 100 against 80 coins shows the not-enough-money alert and sends nothing.
        // Any other cost type goes straight to the notification.
        switch (goodsTplItem.costType)
        {
            case (int)CostType.COIN:
                if (PlayerManager.me.playerCoin < goodsTplItem.costNum)
                {
                    Pool.GetUI<Alert>("GUI_Alert").ShowMoneyNotEnough();
                    return;
                }
                break;
            case (int)CostType.DIAMOND:
                if (PlayerManager.me.playerDiamond < goodsTplItem.costNum)
                {
                    Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough();
                    return;
                }
                break;
        }
        Facade.Instance.SendNotification("BUY_LOTTERY_GOODS_AGAIN", _iLotteryGoodsId);
    }

    private void _OnClickEnter(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
    }

    private void _UpdateLotteryGoods()
    {
        _downGoodsList = LotteryGoodsDownManager.Instance.downGoodsList;
       
        _iLotteryGoodsId = LotteryGoodsDownManager.Instance.LotteryId;
        int MaxItemNum = _downGoodsList.Count;
        // A draw of ten or more items gets the ten-times label on the Again button; a smaller draw
        // gets the one-time label.
        if (MaxItemNum >= 10)
        {
            Againtext.text = OTManager.Get("lottery_time_ten_count");
        }
        else
        {
            Againtext.text = OTManager.Get("lottery_time_one_count");
        }
        // A goods entity is kept per cell index so _ShowLotteryGoods can check each item's type
        // while it reveals the cell.
        m_ItemGoods = new List<GoodsEntity>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(_downGoodsList[i].goodid);
            m_ItemGoods.Add(goodsEntity);
        }

        LotteryGoodsTplItem goods = LotteryGoodsManager.Instance.GetLotteryGoodsById((LotteryId)_iLotteryGoodsId);
        if (goods == null)
            Log.Error("The Lottery Goods is null");
        // Only coin and diamond set the cost icon; any other cost type keeps the sprite the icon
        // already had.
        switch (goods.costType)
        {
            case (int)CostType.COIN:
                m_spCostIcon.spriteName = "pt_jinbi";
                break;
            case (int)CostType.DIAMOND:
                m_spCostIcon.spriteName = "pt_zuanshi";
                break;
        }
        m_labCostNum.text = goods.costNum.ToString();

        // 设置物品摆放
        int maxCol;

        // Draws larger than MAX_COL_NUM split over two rows with the columns rounded up. For
        // example, 10 items give 5 columns and 2 rows, 7 items give 4 columns and 2 rows, and 3
        // items give 3 columns and 1 row.
        if (MaxItemNum > MAX_COL_NUM) maxCol = (MaxItemNum + 1) / 2;
        else maxCol = MaxItemNum;

        int maxRow = (MaxItemNum - 1) / MAX_COL_NUM + 1;

        // The offsets are half the span of the grid, which centers it on m_Vec2InitPosition. For
        // example, 5 columns with an x spacing of 100 shift the grid 200 to the left.
        float offSetX = (maxCol - 1) / 2.0f * m_Vec2Spacing.x;
        float offSetY = (maxRow - 1) / 2.0f * m_Vec2Spacing.y;

        m_GoodsBox.Reset(maxRow, maxCol, MaxItemNum);

        

        Vector2 tPos = m_Vec2InitPosition;
        tPos.x -= offSetX;
        tPos.y -= offSetY;
        m_GoodsBox.ResetPosition(tPos, m_Vec2Spacing);
        // Every cell starts hidden, and _ShowLotteryGoods turns each one on as its turn comes.
        for (int i = 0; i < MaxItemNum; i++)
        {
            m_GoodsBox.items[i].SetActive(false);
        }

        // The coroutine is started by name, so this StopCoroutine call can cancel a reveal that is
        // still running before the next one starts.
        StopCoroutine("_ShowLotteryGoods");
        StartCoroutine("_ShowLotteryGoods");
    }

    IEnumerator _ShowLotteryGoods()
    {
        // Waits one frame before touching the cells of the grid that was just reset.
        yield return null;
        int MaxItemNum = _downGoodsList.Count;
        m_fShowDelayTime = 0f;
        m_ItemList = new List<LotteryGoodsItem>();
        m_NewHeroList = new List<HeroData>();
        // Each cell takes one of three paths: plain goods, a hero the player already has
        // (converted to soul stones), or a new hero.
        for (int i = 0; i < MaxItemNum; i++)
        {
            m_GoodsBox.items[i].SetActive(true);

            UnityEngine.Object temp1 = Pool.GetComponent<LotteryScale>(m_GoodsBox.items[i]);
            UnityEngine.Object temp2 = Pool.GetComponent<LotteryRotation>(m_GoodsBox.items[i]);

            LotteryGoodsItem temp = Pool.GetComponent<LotteryGoodsItem>(m_GoodsBox.items[i]);
            temp.ItemData = _downGoodsList[i];
            m_ItemList.Add(temp);


            if (m_ItemGoods[i].type != HERO_TYPE)
            {
                temp.m_LotteryRotationScript.enabled = true;
                // The cell flies from the box's position after the current delay, and its scale
                // step starts only once the rotation's full time has passed.
                temp.m_LotteryRotationScript.Init(m_ObjBox.transform.localPosition, m_fShowDelayTime);
                temp.m_LotteryScaleScript.enabled = true;
                temp.m_LotteryScaleScript.Init(temp.iScaleTimes,
                    m_fShowDelayTime + temp.m_LotteryRotationScript.fMaxRotationTime);
                temp.ShowHeroToStone = false;
                if (temp.ItemData.count <= 1)
                    temp.SetSumText(string.Empty);
                else
                    temp.SetSumText(temp.ItemData.count.ToString());
                temp.ShowDetail(true);
            }
            else if (LotteryGoodsDownManager.Instance.IsInOldTeam(m_ItemGoods[i].subtype))
            {

                // The hero's star level decides how many soul stones replace it. A value of -1 is
                // only logged, and the reveal goes on with it.
                HeroData heroData = HeroManager.instance.GetAllHeroByPetid(m_ItemGoods[i].subtype);
                int starLevel = HeroManager.instance.GetStarLevelByBirthSoulStone(heroData.birthSoulStone);
                int stoneNum = HeroToStoneManager.Instance.GetStoneNumByStarLevel(starLevel);
                if (stoneNum == -1)
                {
                    Log.Error("Get the stone num is error !!!");
                }

                // The icon becomes the soul stone only when at least one stone is given; otherwise
                // the hero icon stays.
                if (stoneNum > 0)
                {
                    GoodsEntity soulG = ItemManager.instance.GetGoodsEntity(heroData.soulStoneTplID);
                    temp.SetIcon(soulG.icon, soulG.quality);
                }
                temp.SetHeroToStone(OTManager.Get("lottery_change_to_soulstone", stoneNum.ToString()));
                temp.ShowHeroToStone = false;
                temp.SetSumText(stoneNum.ToString());
                temp.m_LotteryRotationScript.enabled = true;
                temp.m_LotteryRotationScript.Init(m_ObjBox.transform.localPosition, m_fShowDelayTime);
                temp.m_LotteryScaleScript.enabled = true;
                temp.m_LotteryScaleScript.Init(temp.iScaleTimes,
                    m_fShowDelayTime + temp.m_LotteryRotationScript.fMaxRotationTime);
                temp.ShowDetail(true);
                // The loop waits out the delay so this cell's flight starts before the hero reveal
                // blocks the loop.
                yield return new WaitForSeconds(m_fShowDelayTime);
                // Running _ShowHero as a nested coroutine holds the loop until the hero animation
                // ends. The delay is then set to 0 so the next cell moves right away.
                yield return StartCoroutine(_ShowHero(false, heroData.tplID, starLevel, stoneNum));
                m_fShowDelayTime = 0;
            }
            else
            {
                // The hero's subtype is recorded in the manager's oldHeroTeam before it is
                // revealed as new.
                LotteryGoodsDownManager.Instance.oldHeroTeam.Add(m_ItemGoods[i].subtype);
                temp.m_LotteryRotationScript.enabled = true;
                temp.m_LotteryRotationScript.Init(m_ObjBox.transform.localPosition, m_fShowDelayTime);
                temp.m_LotteryScaleScript.enabled = true;
                temp.m_LotteryScaleScript.Init(temp.iScaleTimes,
                    m_fShowDelayTime + temp.m_LotteryRotationScript.fMaxRotationTime);
                temp.ShowDetail(true);
                yield return new WaitForSeconds(m_fShowDelayTime);

                HeroAudioUtil.PlayBirthVoice(m_ItemGoods[i].subtype);
                yield return StartCoroutine(_ShowHero(true, m_ItemGoods[i].subtype));
                m_fShowDelayTime = 0;
            }

            // This staggers the plain cells. For example, three goods in a row start at 0, 0.15
            // and 0.3 seconds.
            m_fShowDelayTime += 0.15f;
        }
        // The buttons appear 0.5 seconds after the last cell's start delay.
        m_fShowDelayTime += 0.5f;
        StartCoroutine(_DelayShowAllButton());
    }

    /// <summary>
    /// The box and all of its children are moved to layer 0, and the card info text is built. The
    /// hero card is then loaded, which opens the new-hero panel, which in turn opens the animation
    /// panel. The last parameter doubles as the wait flag: only the animation panel's callback
    /// clears it, and the loop polls it every 0.2 seconds. Passing false skips the wait. When the
    /// wait ends, the box and every child still alive get the original layer back.
    /// </summary>
    IEnumerator _ShowHero(bool isNewHero, int heroTplId, int starLevel = 0, int stoneNum = 0, bool showNewHeroPanel = true)
    {
        //把英雄卡的层Layer都设置为0，避免遮住
        int layer_m_ObjBox = m_ObjBox.layer;
        m_ObjBox.layer = 0;
        // Inactive children are included as well, and this same array is used later to restore
        // their layers.
        Transform[] children = m_ObjBox.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < children.Length; i++)
        {
            children[i].gameObject.layer = 0;
        }
        HeroData heroData = HeroManager.instance.GetAllHeroByPetid(heroTplId);
        string info = string.Empty;
        if (!isNewHero)
        {
            info += OTManager.Get("lottery_get_single_old_hero", heroData.name);
            info += "\n";
            info += OTManager.Get("lottery_hero_star_to_soul_stone", starLevel.ToString(), stoneNum.ToString());
        }
        else
        {
            // Guide heroes get no info text and are not added to m_NewHeroList, so they never lead
            // to a share prompt.
            if (!LotteryGoodsDownManager.Instance.IsGuideHero(heroData.tplID))
            {
                info += OTManager.Get("lottery_get_single_new_hero", heroData.name);
                m_NewHeroList.Add(heroData);
            }
        }
        VersionHelper.instance.LoadHeroCard(heroTplId,
            delegate()
            {
                Pool.GetUI("GUI_GetNewHeroPanel").GetComponent<GetNewHeroPanel>().
                    UpdateGetNewHeroPanel(heroTplId, info,
                    delegate()
                    {
                        Pool.GetUI("GUI_NewHeroAnimationPanel")
                        .GetComponent<NewHeroAnimationPanel>()
                        .SetHeroInfo(heroTplId, isNewHero, false, delegate()
                        {
                            showNewHeroPanel = false;
                        });
                    });
            }
            );
        while (showNewHeroPanel)
        {
            yield return new WaitForSeconds(0.2f);
        }
        m_ObjBox.layer = layer_m_ObjBox;
        for (int i = 0; i < children.Length; i++)
        {
            // A child destroyed during the wait fails this check and is skipped.
            if (children[i])
            {
                children[i].gameObject.layer = layer_m_ObjBox;
            }
        }
        yield return null;

    }

    IEnumerator _DelayShowAllButton()
    {
        yield return new WaitForSeconds(m_fShowDelayTime);
        // The one-time tutorial takes precedence; the ten-times tutorial starts only after the
        // one-time tutorial has been passed.
        if (!GuideModule.IsToturialPassed(ToturialType.INVITE_ONETIME))
        {
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.INVITE_ONETIME, 4 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.INVITE_TENTIMES))
        {
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.INVITE_TENTIMES, 4 });
        }
        // The draw's template is found by the current lottery id. superType 2 (the interstellar
        // lottery) hides Again and its cost and centers Enter on x 0. Any other superType restores
        // the saved layout.
        int type = Array.Find(TPLManager.instance.lotteryGoodsTplItems, p =>
        {
            return p.id == LotteryGoodsDownManager.Instance.LotteryId;
        }).superType;
        if (type == 2)
        {
            m_objAllButton.SetActive(true);
            m_btnAgain.gameObject.SetActive(false);
             againCost.SetActive(false);
            m_btnEnter.gameObject.transform.localPosition = new Vector3(0, _btnEnterPos.y);
        }
        else
        {
            m_objAllButton.SetActive(true);
            againCost.SetActive(true);
            m_btnAgain.gameObject.SetActive(true);
            m_btnEnter.gameObject.transform.localPosition = _btnEnterPos;
        }
        foreach (LotteryGoodsItem item in m_ItemList)
        {
            item.ShowDetail(true);
        }
        if (m_NewHeroList.Count > 0)
        {
            int heroCount = m_NewHeroList.Count;
            string content = string.Empty;
            if (heroCount <= 1)
            {
                content = OTManager.Get("share_single_hero", m_NewHeroList[0].name);
            }
            else
            {
                // Every name except the last is joined with "、" and the last name is kept apart.
                // For example, A, B and C give "A、B" and "C".
                string heroName1 = string.Empty;
                string heroName2 = string.Empty;
                for (int i = 0; i < heroCount; i++)
                {
                    if (i == heroCount - 1)
                    {
                        heroName2 = m_NewHeroList[i].name;
                        break;
                    }
                    if (i != 0)
                    {
                        heroName1 += "、";
                    }
                    heroName1 += m_NewHeroList[i].name;
                }
                content = OTManager.Get("share_more_hero", heroName1, heroName2, heroCount.ToString());
            }
            string[] shareHeroNames = m_NewHeroList.ConvertAll<string>(item => item.name).ToArray();
            int maxStart = 0;
            int index = 0;// 默认为某一个英雄。可以推广。现在只给某一个英雄分享
            // Picks the new hero with the highest baseStar. Ties keep the earlier hero, and index
            // stays 0 if no baseStar is above 0.
            for (int i = 0; i < m_NewHeroList.Count; i++)
            {
                if (m_NewHeroList[i].baseStar > maxStart)
                {
                    maxStart = m_NewHeroList[i].baseStar;
                    index = i;
                }
            }
            // The share prompt appears only on the Facebook platform. A picture URL that is
            // neither empty nor "[]" shares that hero's description and picture; otherwise the
            // share carries all new hero names joined with "、".
            if (GameConfig.PLATFORM == GameConfig.TYPE_FACEBOOK)
            {
                if (!string.IsNullOrEmpty(m_NewHeroList[index].faceBookHeroPicUrl) && m_NewHeroList[index].faceBookHeroPicUrl != "[]")
                {
                    Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(content,
                        delegate()
                        {
                            FaceBookHelper.instance.ShowFacebookShare(FacebookShareType.NEW_HERO, m_NewHeroList[index].faceBookHeroDes, m_NewHeroList[index].faceBookHeroPicUrl);
                        }

                        );
                }
                else
                {
                    Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(content,
                        delegate()
                        {
                            FaceBookHelper.instance.ShowFacebookShare(FacebookShareType.NEW_HERO, string.Join("、", shareHeroNames));
                        }
                        );
                }
            }
        }
    }

    /// <summary>
    /// The box is a separate pooled object, so its visibility follows the panel's enabled state
    /// here and in OnEnable.
    /// </summary>
    protected void OnDisable() {
        base.OnDisable();
       
        if (m_ObjBox != null) {
            m_ObjBox.SetActive(false);
        }
    }

    protected void OnEnable() {
        base.OnEnable();
        if (m_ObjBox != null)
        {
            m_ObjBox.SetActive(true);
        }
       
    }
}
