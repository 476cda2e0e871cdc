/*
 * Victory screen for a dota fight. UpdateContent is called with the star count, the fight data and
 * the hero exp reward; it picks the visible buttons per DotaType and starts _IntervalShow.
 * _IntervalShow reveals the result step by step: stars or the victory image, the level, exp and
 * coin counters through _ShowNumChange, merged item icons through _ShowImageIcon, then one row per
 * hero. The Next button saves the battle record, closes related panels, exits with true and may
 * start a tutorial. Again and ExpeditionNext share one handler that either chains a guild fight or
 * exits with false. _Dispose hides what the reveal switched on and detaches the handlers attached
 * in _Init.
 */
using System.Collections;
using System.Collections.Generic;
using Config;
using Basic.Managers;
using PureMVC.Patterns;
using System;
using UnityEngine;

public class CopyDotaReward : Panel
{
    /// <summary>
    /// Static, so it holds the GUI_REFERENCES of whichever panel last ran _Init. GetFloat reads
    /// through it and returns 0 while it is still null.
    /// </summary>
    public static GUI_REFERENCES references = null;

    private Layout_CopyDotaReward _mLayout;
    private Layout_CopyDotaReward _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_CopyDotaReward>();
            }
            return _mLayout;
        }
    }

    public UISprite[] imgStars
    {
        get { return _layout.imgStars; }
    }

    public UISprite imgVictory
    {
        get
        {
            return _layout.imgVictory;
        }
    }

    public UILabel txtLv
    {
        get { return _layout.txtLv; }
    }

    public UILabel txtExp
    {
        get { return _layout.txtExp; }
    }

    public UILabel txtCoin
    {
        get { return _layout.txtCoin; }
    }

    public Phalanx phalanxHero
    {
        get { return _layout.phalanxHero; }
    }

    public Phalanx phalanxItem
    {
        get { return _layout.phalanxItem; }
    }

    public UIButton btnAgain
    {
        get { return _layout.btnAgain; }
    }

    public UIButton btnNext
    {
        get { return _layout.btnNext; }
    }

    public UIButton btnData
    {
        get { return _layout.btnData; }
    }

    public UIButton btnExpeditionNext
    {
        get { return _layout.btnExpeditionNext; }
    }

    public UILabel countDown
    {
        get { return _layout.countDown; }
    }


    public GameObject goLight
    {
        get
        {
            return _layout.goLight;
        }
    }
    public List<GameObject> goParent
    {
        get
        {
            return _layout.goParent;
        }
    }

    public UISprite btnAgainSprite
    {
        get
        {
            return _layout.btnAgainSprite;
        }
    }
    /// <summary>
    /// Used only for the three-star layout: the outer stars sit 137.5 units left and right of the
    /// middle star and 20 units lower.
    /// </summary>
    const float verticalSpace = 20f;
    const float horizontalSpace = 137.5f;

    /// <summary>
    /// Starting value for _DoCountDown, which decrements this field itself.
    /// </summary>
    int _leaveSeconds = 10;

    GameObject _hint;
    /// <summary>
    /// Retrieved from the facade on every access rather than cached.
    /// </summary>
    DotaProxy proxy
    {
        get
        {
            return (DotaProxy)Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        }
    }

    public float showInterval
    {
        get { return _layout.showInterval; }
    }

    public float starShowInterval
    {
        get { return _layout.starShowInterval; }
    }

    /// <summary>
    /// Position of the middle star. With two stars they go to x = 12.5 - 68.75 = -56.25 and x =
    /// 12.5 + 68.75 = 81.25. With three, the outer ones go to x = -125 and x = 150 at y = 175, and
    /// the middle one stays at (12.5, 195).
    /// </summary>
    Vector3 midStarPos = new Vector3(12.5f, 195f, 0f);

    public static float GetFloat(string key)
	{
		if (references == null)
		{
			return 0;
		}
        return references.GetFloatByKey(key);
	}

    private IEnumerator _DoCountDown()
    {
        // Each pass waits first, then decrements and updates the label. Starting from 10, the
        // label first reads 9, and OnClickBtnNext runs after ten seconds, when the value reaches 0
        // and the loop also ends.
        while (_leaveSeconds > 0) 
        {
            yield return new WaitForSeconds(1f);
            _leaveSeconds--;
            countDown.text = Basic.Managers.OTManager.Get("copy_auto_exit_notice",new string[] { _leaveSeconds.ToString()});
            if (_leaveSeconds == 0 )
            {
                OnClickBtnNext();
            }
        }
    }

    public void OnClickBtnNext()
    {
        _OnClickBtnNext(gameObject);
    }
    
    protected override void _Init()
    {
        references = GetComponent<GUI_REFERENCES>();

        // With an unprocessed fight reported by the proxy, _Countdown leaves this panel on its own
        // after five seconds.
        if (proxy.ExistUnProcessFight())
        {
            StartCoroutine(_Countdown());
        }

        Audio.StopMusic();
        Audio.Play("FightVictory",false);


        // The middle-star position is put back to its default every time the panel initializes.
        midStarPos = new Vector3(12.5f, 195f, 0f);

        Pool.GetComponent<UIEventListener>(btnAgain).onClick += _OnClickBtnAgain;
        Pool.GetComponent<UIEventListener>(btnNext).onClick += _OnClickBtnNext;
        Pool.GetComponent<UIEventListener>(btnData).onClick += _OnClickBtnData;
        // btnExpeditionNext shares the Again handler; UpdateContent decides which of the two
        // buttons is visible.
        Pool.GetComponent<UIEventListener>(btnExpeditionNext).onClick += _OnClickBtnAgain;
        base._Init();
    }

    IEnumerator _Countdown()
    {

        _hint = Pool.GetUI("GUI_Hint");
        UILabel txtHint = UIUtil.GetChildByName<UILabel>(_hint, "Label");

        // The hint shows 5 down to 1, one second each. After the panel is recycled, a new fight
        // starts only when PrepareFight succeeds.
        int left = 5;
        while (left > 0)
        {
            txtHint.text = OTManager.Get("guild_fight_left_time", new string[] { left.ToString() });
            left--;
            yield return new WaitForSeconds(1);
        }
        Pool.Recycle(gameObject);
        DotaModule module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
        if (module.PrepareFight())
        {
            module.Fight();
        }
    }

    protected override void _Dispose()
    {
        if (_hint != null)
        {
            Pool.Recycle(_hint);
            _hint = null;
        }

        // Hides every reward group and empties both grids, undoing what _IntervalShow and
        // _ShowImageIcon switched on.
        goParent.ForEach(item => item.SetActive(false));
        phalanxHero.Reset(0, 0, 0);
        phalanxItem.Reset(0, 0, 0);

        // Mirrors the subscriptions in _Init, including the shared Again handler on
        // btnExpeditionNext.
        Pool.GetComponent<UIEventListener>(btnAgain).onClick -= _OnClickBtnAgain;
        Pool.GetComponent<UIEventListener>(btnNext).onClick -= _OnClickBtnNext;
        Pool.GetComponent<UIEventListener>(btnData).onClick -= _OnClickBtnData;
        Pool.GetComponent<UIEventListener>(btnExpeditionNext).onClick -= _OnClickBtnAgain;

        base._Dispose();
    }

    void _OnClickBtnData(GameObject go)
    {
        Pool.GetUI("GUI_DotaDataUI");
    }

    void _OnClickBtnNext(GameObject go)
    {
        DotaProxy proxy = (DotaProxy)Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        // The record is written before anything is torn down. SaveBattleRecord stores it only for
        // a win with a non-empty key and record.
        SaveBattleRecord(proxy);

        BookProxy bookProxy = (BookProxy)Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;

        MutualDotaData data = proxy.data;

        // Any open WipeRewardInfo and DotaStatistics panels are recycled along with this one; each
        // is checked for null first.
        if(UIUtil.GetPanel<WipeRewardInfo>()!=null)
            Pool.Recycle(UIUtil.GetPanel<WipeRewardInfo>().gameObject);

        if (UIUtil.GetPanel<DotaStatistics>() != null)
            Pool.Recycle(UIUtil.GetPanel<DotaStatistics>().gameObject);

        Pool.Recycle(gameObject);
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));

        // Next exits with true, while the Again path sends false. Tutorial selection runs only
        // after this notification.
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { data, true }); 
        
        _showToturial();
    }

    /// <summary>
    /// 显示教程
    /// </summary>
    private void _showToturial()
    {

        BookProxy bookProxy = Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        // A pending arrow tutorial in BookProxy blocks every check below; without a BookProxy, the
        // checks still run. The else-if chain then starts at most one tutorial: the first unpassed
        // one, in the order written, whose level or task condition holds.
        if(bookProxy!=null)
        {
            if ((ToturialType)bookProxy.lastArrowType != ToturialType.NONE )
            {
                return ;
            }
        }

        //等级>=7级未完成Learn_Skill_LevelUp
        if (!GuideModule.IsToturialPassed(ToturialType.Learn_Skill_LevelUp) && PlayerManager.me.playerLevel >= 7)
        {
            Debug.Log("IsToturialPassed*******Learn_Skill_LevelUp");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Learn_Skill_LevelUp, 1 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Task_ZhouSi_1)
            && TaskManager.instance.IsFinishedTaskById(7000))
        {
            Debug.Log("IsToturialPassed*******Task_ZhouSi_1");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Task_ZhouSi_1, 1 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Task_ZhouSi_2)
            && TaskManager.instance.IsFinishedTaskById(7002))
        {
            Debug.Log("IsToturialPassed*******Task_ZhouSi_2");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Task_ZhouSi_2, 1 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Task_XiaoLu_1)
            && TaskManager.instance.IsFinishedTaskById(7001))
        {
            Debug.Log("IsToturialPassed*******Task_XiaoLu_1");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Task_XiaoLu_1, 1 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Task_XiaoLu_2)
            && TaskManager.instance.IsFinishedTaskById(7003))
        {
            Debug.Log("IsToturialPassed*******Task_XiaoLu_2");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Task_XiaoLu_2, 1 });
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Task_XiaoLu_3)
            && TaskManager.instance.IsFinishedTaskById(1305))
        {
            Debug.Log("IsToturialPassed*******Task_XiaoLu_3");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Task_XiaoLu_3, 1 });

        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Finish_Ten_Turn)
            && TaskManager.instance.IsFinishedTaskById(1500)
            && BookManager.instance.IsTurnPassed(BookManager.instance.turns[12]))
        {
            // This branch also needs the turn at index 12 of BookManager.turns to be passed. It
            // sends the tutorial type alone, without the extra 1 that the other branches pass.
            Debug.Log("IsToturialPassed*******Finish_Ten_Turn");
            Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.Finish_Ten_Turn);
        }
        else if (!GuideModule.IsToturialPassed(ToturialType.Get_New_Hero))
        {
            Debug.Log("IsToturialPassed*******Get_New_Hero");
            HeroProxy heroProxy = Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
            HeroProxy.FilterType filterType = HeroProxy.FilterType.All;
            // Get_New_Hero is sent only when at least one hero can be called under the All filter;
            // otherwise this call shows nothing.
            if (heroProxy.GetFilterCanCallHeroes(filterType).Count > 0)
            {

                Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Get_New_Hero, 1 });
            }
        }
    }

    void _OnClickBtnAgain(GameObject go)
    {
        // The panel is recycled first in every case. For GuildDota, a successful PrepareFight
        // starts the next fight and returns without saving the record or sending the exit. On
        // failure, the record is saved and the exit sent, but the module is kept.
        Pool.Recycle(gameObject);
        DotaProxy proxy = (DotaProxy)Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        MutualDotaData data;
        if(proxy.type == DotaType.GuildDota)
        {
            DotaModule module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
            if (module.PrepareFight())
            {
                module.Fight();
                return;
            }
            else
            {
                SaveBattleRecord(proxy);
                data = proxy.data;
            }
        }
        else
        {
            // Other types save the record and remove the module before exiting with false.
            SaveBattleRecord(proxy);
            data = proxy.data;
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        }

        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { data, false }); 
    }

    private static void SaveBattleRecord(DotaProxy proxy)
    {
        // Writes only for a won fight with both a key and a record present, then calls
        // GamePrefs.Save.
        if (proxy.isWin && !string.IsNullOrEmpty(proxy.battleRecordKey) && !string.IsNullOrEmpty(proxy.battleRecord))
        {
            GamePrefs.SetString(proxy.battleRecordKey, proxy.battleRecord);
            GamePrefs.Save();
        }
    }

    public void UpdateContent(int star, MutualDotaData data,int heroExpReward = 0)
    {
        // btnExpeditionNext is hidden up front and turned back on only by the Prediction/PVP,
        // Expedition/GuildDota and Snatch branches. A type with no matching branch leaves the
        // other buttons as they were and starts no reveal.
        btnExpeditionNext.gameObject.SetActive(false);

        if (proxy.type == DotaType.Activity)
        {
            // Activity shows only the Again button and starts with the first reward group hidden;
            // _IntervalShow turns that group back on after showInterval.
            btnAgainSprite.spriteName = "an_jixu_2";
            goParent[0].SetActive(false);
            btnNext.gameObject.SetActive(false);
            imgVictory.gameObject.SetActive(false);
            btnAgain.gameObject.SetActive(true);
            SetStarDisable();
            StartCoroutine(SetImgVivtoryTrue());
            StartCoroutine(_IntervalShow(star,data,heroExpReward));
        }
        else if(proxy.type == DotaType.Prediction
			||proxy.type == DotaType.PVP)
        {
            // These types show only btnExpeditionNext, which runs the Again handler. Their stars
            // are disabled, so _IntervalShow shows the victory image instead.
            btnAgainSprite.spriteName = "replaybtn";
            goParent[0].SetActive(true);
            btnNext.gameObject.SetActive(false);
            btnAgain.gameObject.SetActive(false);
            btnExpeditionNext.gameObject.SetActive(true);
            SetStarDisable();
            StartCoroutine(SetImgVivtoryTrue());
            StartCoroutine(_IntervalShow(star, data, heroExpReward));
        }
        else if (proxy.type == DotaType.Expedition
            || proxy.type == DotaType.GuildDota)
        {
            btnAgainSprite.spriteName = "replaybtn";
            goParent[0].SetActive(true);
            btnNext.gameObject.SetActive(false);
            btnAgain.gameObject.SetActive(false);
            btnExpeditionNext.gameObject.SetActive(true);
            SetStarDisable();
            StartCoroutine(SetImgVivtoryTrue());
            StartCoroutine(_IntervalShow(star, data,heroExpReward));
        }
        else if (proxy.type == DotaType.Elite)
        {
            // Elite and Normal keep the star display: the stars are not disabled and the victory
            // image stays hidden, so _IntervalShow lays out and animates the stars.
            btnAgainSprite.spriteName = "replaybtn";
            btnExpeditionNext.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            btnAgain.gameObject.SetActive(true);
            imgVictory.gameObject.SetActive(false);
            StartCoroutine(_IntervalShow(star, data,heroExpReward));
        }
        else if (proxy.type == DotaType.Normal)
        {
            btnAgainSprite.spriteName = "replaybtn";
            btnExpeditionNext.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            // For Normal, Again is offered only when the book turn for data.id allows repeats.
            btnAgain.gameObject.SetActive(BookManager.instance.GetBookTurn(data.id).turn.canRepeate);
            imgVictory.gameObject.SetActive(false);
            StartCoroutine(_IntervalShow(star, data, heroExpReward));
        }
        else if (proxy.type == DotaType.Snatch)
        {
            // Snatch clears the Again sprite name; otherwise its layout matches the Expedition
            // branch.
            btnAgainSprite.spriteName = string.Empty;
            goParent[0].SetActive(true);
            btnNext.gameObject.SetActive(false);
            btnAgain.gameObject.SetActive(false);
            btnExpeditionNext.gameObject.SetActive(true);
            SetStarDisable();
            StartCoroutine(SetImgVivtoryTrue());
            StartCoroutine(_IntervalShow(star, data, heroExpReward));
        }
    }

    IEnumerator _IntervalShow(int star, MutualDotaData data,int heroExpReward)
    {

        // The Normal_Battle_Lv1_1 tutorial fires only for the Normal fight with id 100001001,
        // before any delay.
        if(proxy.data.type == DotaType.Normal)
        {
            if(proxy.data.id == 100001001)
            {
                Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Normal_Battle_Lv1_1, 0 });
            }
        }
        
        print("_IntervalShow");
        List<MutualDotaData.DotaReward> rewards = data.rewards;
        int i = 0;

        yield return new WaitForSeconds(showInterval);
        goParent[0].SetActive(true);

        // Only types outside this list get the star layout; the five listed types get the victory
        // image instead.
        if (proxy.type != DotaType.PVP
            && proxy.type != DotaType.GuildDota
            && proxy.type != DotaType.Expedition
            && proxy.type != DotaType.Prediction
            && proxy.type != DotaType.Snatch)
        {
            if (star == 1)
            {
                imgStars[0].transform.localPosition = midStarPos;
            }
            else if (star == 2)
            {
                imgStars[0].transform.localPosition = midStarPos - 68.75f * Vector3.right;
                imgStars[1].transform.localPosition = midStarPos + 68.75f * Vector3.right;
            }
            else if (star == 3)
            {
                imgStars[0].transform.localPosition = midStarPos - horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
                imgStars[1].transform.localPosition = midStarPos;
                imgStars[2].transform.localPosition = midStarPos + horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
            }
            // Every star slot is visited, with a starShowInterval pause between slots, and only
            // the first star slots stay active. For example, star = 2 with three slots activates
            // slots 0 and 1 and hides slot 2.
            for (i = 0; i < imgStars.Length; i++)
            {
                if (i > 0)
                {
                    yield return new WaitForSeconds(starShowInterval);
                }

                imgStars[i].gameObject.SetActive(i < star);

                imgStars[i].transform.GetComponent<Animation>().Play();
            }
            // One more pause after the last star before the light and the rewards appear.
            yield return new WaitForSeconds(starShowInterval);
        }
        else
        {
            imgVictory.gameObject.SetActive(true);
        }


        goLight.gameObject.SetActive(true);
        txtLv.text = "LV: " + PlayerManager.me.playerLevel;

        if (rewards != null)
        {
            // Rewards are picked by type code: the first entry with type 2 feeds the exp label,
            // and the first with type 1 feeds the coin label. A missing entry shows 0.
            MutualDotaData.DotaReward expReward = rewards.Find(r => (r.type == 2));
            MutualDotaData.DotaReward coinReward = rewards.Find(r => (r.type == 1));
            goParent[1].SetActive(true);
            goParent[1].GetComponent<TweenScale>().PlayForward();
            if (expReward != null)
            {
                // Exp shows 0 for PVP data or at player level 90, even when an exp reward exists.
                if (proxy.data.type != DotaType.PVP && PlayerManager.me.playerLevel != 90)
                {
                    StartCoroutine(_ShowNumChange(txtExp, expReward.count));
                }
                else
				{
					txtExp.text = "0";				
				}
            }
            else
            {
                txtExp.text = "0";
            }

            if (coinReward != null)
            {
                StartCoroutine(_ShowNumChange(txtCoin, coinReward.count));
            }
            else
            {
                txtCoin.text = "0";
            }
        }
        else
        {
            txtExp.text = "0";
            txtCoin.text = "0";
        }


        // Item icons run in their own coroutine, alongside the hero rows below.
        StartCoroutine(_ShowImageIcon(rewards));
        goParent[2].SetActive(true);
        goParent[2].GetComponent<TweenScale>().PlayForward();

        phalanxHero.Reset(1, data.dotaMyData.Count, data.dotaMyData.Count);
        // Every cell is fetched first, so the grid is complete before any cell is filled.
        for (i = 0; i < data.dotaMyData.Count; i++)
        {
            phalanxHero.Get<HeroReward>(i);
        }
        // Heroes are filled in reverse order. With three heroes, cell 0 gets dotaMyData[2], cell 1
        // gets [1] and cell 2 gets [0]. Each hero takes 0.4 seconds: content first, then exp.
        for (i = 0; i < data.dotaMyData.Count; i++)
        {
            HeroData hero = data.dotaMyData[data.dotaMyData.Count - i - 1];
            phalanxHero.Get<HeroReward>(i).UpdateContent(hero);
            yield return new WaitForSeconds(0.2f);
            phalanxHero.Get<HeroReward>(i).UpdateExp(hero,heroExpReward);
            yield return new WaitForSeconds(0.2f);
        }


    }

    IEnumerator _ShowImageIcon(List<MutualDotaData.DotaReward> rewards)
    {
        if (rewards != null)
        {
            List<MutualDotaData.DotaReward> itemRewards = rewards.FindAll(r => (r.type == 3));

            List<MutualDotaData.DotaReward> rewardsCopy = new List<MutualDotaData.DotaReward>();

            // Type 3 entries are merged by item_id in order of first appearance, so A×2, B×1, A×3
            // become A×5 and B×1.
            for (int i = 0; i < itemRewards.Count; i++)
            {
                if (rewardsCopy.Exists(item => item.item_id == itemRewards[i].item_id))
                {
                    rewardsCopy.Find(item => item.item_id == itemRewards[i].item_id).count += itemRewards[i].count;
                }
                else
                {
                    rewardsCopy.Add(itemRewards[i]);
                }
            }

            phalanxItem.Reset(1, rewardsCopy.Count, rewardsCopy.Count);
            for (int i = 0; i < rewardsCopy.Count; i++)
            {
                phalanxItem.Get<ImageIcon>(i).UpdateContent(rewardsCopy[i].item_id, rewardsCopy[i].count);
            }
        }

        // The fourth and fifth groups are shown even without rewards; the fifth appears after one
        // more showInterval.
        goParent[3].SetActive(true);
        goParent[3].GetComponent<TweenScale>().PlayForward();

        yield return new WaitForSeconds(showInterval);
        goParent[4].SetActive(true);
        goParent[4].GetComponent<TweenScale>().PlayForward();
    }

    IEnumerator _ShowNumChange(UILabel txtNum, int finalNum, int originalNum = 0)
    {
        int num = 0;

        // Counts from 0 toward finalNum in about ten steps: 250 gives step 25 and ten updates,
        // while 7 gives step 1 and seven updates. originalNum only shrinks the step. The last step
        // is clamped to finalNum, and a finalNum of 0 or less shows "+finalNum" at once.
        int step = Math.Max((finalNum - originalNum) / 10, 1);

        while (true)
        {
            if (num < finalNum)
            {
                num += step;
                num = num > finalNum ? finalNum : num;
                txtNum.text = "+" + num;
                yield return new WaitForSeconds(0.01f);
            }
            else
            {
                txtNum.text = "+" + finalNum;
                break;
            }
        }
    }

    void SetStarDisable()
    {
        // Hides every star and the light; used by the branches that show the victory image instead
        // of stars.
        for (int i = 0; i < imgStars.Length; i++)
        {
            imgStars[i].gameObject.SetActive(false);
        }
        goLight.gameObject.SetActive(false);
    }

    IEnumerator SetImgVivtoryTrue()
    {
        // The light comes on after two 0.2-second waits, 0.4 seconds in total.
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.2f);
        goLight.gameObject.SetActive(true);
    }
}
