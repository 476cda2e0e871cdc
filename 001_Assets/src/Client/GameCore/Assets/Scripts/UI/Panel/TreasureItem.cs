/*
 * A Unity list cell for the treasure screen that shows one of three layouts: a menu row, a mine
 * the player holds, or a plunder target. The layout is chosen by ItemData.type each time data is
 * assigned. Each assignment activates the matching child root, looks up that layout's controls by
 * name, attaches click handlers and fills the view from TreasureManager and template data. Clicks
 * become PureMVC notifications, module openings or protocol requests, and Update counts down mine
 * or plunder time once per second. Claiming a mine reward takes three steps: a click sets a flag,
 * the shared event plays an animation, then a coroutine sends a request.
 */
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class TreasureItem : MonoBehaviour, IAsynPhalanxItem<TreasureItem.ItemData>
{
    /// <summary>
    /// Layout selector; each value maps to one child root (MenuItem, MineItem, PlunderItem) in
    /// UpdateThreasureItem.
    /// </summary>
    public enum ItemType
    {
        MENU,
        MINE,
        PLUNDER
    }

    /// <summary>
    /// Update and every handler read this, so the item expects data to be assigned before they run.
    /// </summary>
    private ItemData _data;

    public ItemData data
    {
        get { return _data; }
        // The setter is the only refresh path: every assignment, even of the same object,
        // re-resolves references, re-attaches handlers and redraws.
        set
        {
            _data = value;
            UpdateThreasureItem();
        }
    }

    /// <summary>
    /// Roots of the three layouts, found by name in Awake; UpdateThreasureItem keeps exactly one of
    /// them active.
    /// </summary>
    private Transform _menuItem;
    private Transform _mineItem;
    private Transform _plunderItem;

    /// <summary>
    /// isInivte switches the mine layout into the team-dispatch view in UpdateMinePanel; mineData
    /// is read only by the mine layout, while menu and plunder read TreasureManager instead.
    /// </summary>
    public class ItemData
    {
        public ItemType type;
        public MineData mineData;
        public bool isInivte = false;
    }

    private UIButton _btnMine;

    /// <summary>
    /// Null until the menu layout has been initialised once.
    /// </summary>
    public UIButton btnMine
    {
        get { return _btnMine; }
    }

    private UIButton _btnFind;
    private UILabel _txtPlunderCost;

    /// <summary>
    /// Each case hides the other two roots before resolving its own controls. Handlers are attached
    /// with = rather than +=, so calling this again replaces them instead of stacking duplicates.
    /// </summary>
    public void UpdateThreasureItem()
    {
        switch (_data.type)
        {
            case ItemType.MENU:
                _menuItem.gameObject.SetActive(true);
                _mineItem.gameObject.SetActive(false);
                _plunderItem.gameObject.SetActive(false);
                _InitMenuReference();
                break;
            case ItemType.MINE:
                _menuItem.gameObject.SetActive(false);
                _mineItem.gameObject.SetActive(true);
                _plunderItem.gameObject.SetActive(false);
                _InitMineReference();
                UpdateMinePanel();
                break;
            case ItemType.PLUNDER:
                _menuItem.gameObject.SetActive(false);
                _mineItem.gameObject.SetActive(false);
                _plunderItem.gameObject.SetActive(true);
                _InitPlunderReference();
                _UpdatePlunderPanel();
                break;
        }
    }

    private void _InitMenuReference()
    {
        // includeInactive is true, so controls under hidden roots are found too; names are
        // searched across the whole item, not just the menu root.
        var c_UIButtons = GetComponentsInChildren<UIButton>(true);
        _btnMine = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnMine");
        _btnFind = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnFind");

        var c_UILabels = GetComponentsInChildren<UILabel>(true);
        _txtPlunderCost = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtPlunder");

        Pool.GetComponent<UIEventListener>(_btnMine).onClick = _OnClickBtnMine;
        Pool.GetComponent<UIEventListener>(_btnFind).onClick = _OnClickBtnFind;

        // When no treasure data is loaded yet, the cost label keeps its previous text.
        var c_MineTreasureData = TreasureManager.Instance.meTreasureData;
        if (c_MineTreasureData != null)
        {
            _txtPlunderCost.text = c_MineTreasureData.researchCost.ToString();
        }
    }

    private UIButton _btnHero;
    private UIButton _btnInvite1;
    private UIButton _btnInvite2;
    private UIButton _btnHero1;
    private UIButton _btnHero2;
    /// <summary>
    /// btnDispathArr[k] pairs with team slot k+1 in UpdateMinePanel, hence two dispatch buttons
    /// against three see-hero buttons.
    /// </summary>
    private UIButton[] btnDispathArr = new UIButton[2];
    private UIButton[] btnSeeHeroArr = new UIButton[3];

    private UILabel _txtResNum;
    private UILabel _txtSpeed;
    private UILabel _txtMineTime;
    private UILabel _txtMineMainNum;
    private UILabel _txtMineSubNum;
    private GameObject _mineingObj;
    private GameObject _mineFinshedObj;
    private GameObject _mineRewardObj;
    private GameObject _dispathTeam;

    private UISprite _imgResIcon1;
    private UISprite _imgResIcon2;
    private UISprite _imgMineMainIcon;
    private UISprite _imgMineReward;
    private GameObject _goldBg;
    private GameObject _expBg;

    /// <summary>
    /// Set by UpdateMinePanel from the template type and read later by GetMineReward to pick the
    /// reward icon.
    /// </summary>
    private MineType mineType;

    /// <summary>
    /// Must run before UpdateMinePanel, which writes into the fields resolved here.
    /// </summary>
    private void _InitMineReference()
    {
        var c_UIButtons = GetComponentsInChildren<UIButton>(true);
        _btnHero = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnHero");
        _btnInvite1 = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnInvite1");
        _btnInvite2 = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnInvite2");
        _btnHero1 = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnHero1");
        _btnHero2 = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnHero2");
        for (int i = 0; i < btnDispathArr.Length; ++i)
        {
            // Names use 1-based suffixes: i = 0 looks up "btnDispatch1".
            btnDispathArr[i] = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnDispatch" + (i + 1));
            Pool.GetComponent<UIEventListener>(btnDispathArr[i]).onClick = _OnClickDispatch;
        }

        for (int i = 0; i < btnSeeHeroArr.Length; ++i)
        {
            btnSeeHeroArr[i] = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnSeeHero" + (i + 1));
            Pool.GetComponent<UIEventListener>(btnSeeHeroArr[i]).onClick = _OnClickSeeHero;
        }

        var c_UILabels = GetComponentsInChildren<UILabel>(true);
        _txtResNum = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtResNum");
        _txtSpeed = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtSpeed");
        _txtMineTime = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtMineTime");

        _txtMineMainNum = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtMineMainNum");
        _txtMineSubNum = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtMineSubNum");
        _mineingObj = UIUtil.GetChildByName<Transform>(_mineItem.gameObject, "mineing", true).gameObject;
        _mineFinshedObj = UIUtil.GetChildByName<Transform>(_mineItem.gameObject, "mineFinshed", true).gameObject;
        _mineRewardObj = UIUtil.GetChildByName<Transform>(_mineItem.gameObject, "mineRewardObj", true).gameObject;
        _dispathTeam = UIUtil.GetChildByName<Transform>(_mineItem.gameObject, "dispatchTeam", true).gameObject;
        _goldBg = UIUtil.GetChildByName<Transform>(_mineItem.gameObject, "goldbg", true).gameObject;
        _expBg = UIUtil.GetChildByName<Transform>(_mineItem.gameObject, "expbg", true).gameObject;

        var c_UISprites = GetComponentsInChildren<UISprite>(true);
        _imgResIcon1 = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgResIcon1");
        _imgResIcon2 = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgResIcon2");
        _imgMineMainIcon = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgMineMainIcon");
        _imgMineReward = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgMineReward");

        Pool.GetComponent<UIEventListener>(_btnHero).onClick = _OnClickBtnHero;
        Pool.GetComponent<UIEventListener>(_btnHero1).onClick = _OnClickBtnHero;
        Pool.GetComponent<UIEventListener>(_btnHero2).onClick = _OnClickBtnHero;
        Pool.GetComponent<UIEventListener>(_btnInvite1).onClick = _OnClickBtnInvite;
        Pool.GetComponent<UIEventListener>(_btnInvite2).onClick = _OnClickBtnInvite;

        Pool.GetComponent<UIEventListener>(_mineFinshedObj).onClick = _OnClickGetReward;

        // A lastTime at or below zero means mining is done, so the collect object is shown instead
        // of the progress object; the dispatch and reward views start hidden.
        var isFinished = _data.mineData.lastTime <= 0;
        _mineingObj.SetActive(!isFinished);
        _mineFinshedObj.SetActive(isFinished);
        _dispathTeam.SetActive(false);
        _mineRewardObj.SetActive(false);

        // Removing before adding keeps a single registration per item even though this runs on
        // every data assignment. The listener sits on TreasureManager.Instance, so every mine item
        // receives every GET_MINE_REWARD event.
        EventManager.instance.RemoveEventListener(TreasureManager.Instance, TreasureManager.GET_MINE_REWARD, GetMineReward);
        EventManager.instance.AddEventListener(TreasureManager.Instance, TreasureManager.GET_MINE_REWARD,
            GetMineReward, false, false);
    }

    /// <summary>
    /// Handler of the shared reward event. Only the item whose collect object was clicked reacts,
    /// because _claimingReward is set in _OnClickGetReward; every other item returns at once.
    /// </summary>
    private void GetMineReward(params object[] args)
    {
        if (!_claimingReward)
        {
            return;
        }
        // Clearing the claim flag stops a later event from replaying this item. _gettingReward
        // stops Update from re-showing the collect object during the animation.
        _claimingReward = false;
        _gettingReward = true;

        // args is the params array itself, so this cast succeeds only when the dispatcher passed a
        // GoodsSpec[] as that array. At least two entries are expected: index 0 is the main amount
        // and index 1 the secondary one.
        var c_GoodsSpecIDs = (GoodsSpec[]) args;
        _mineRewardObj.SetActive(true);
        _mineFinshedObj.SetActive(false);

        _txtMineMainNum.text = c_GoodsSpecIDs[0].num.ToString();
        _txtMineSubNum.text = (c_GoodsSpecIDs[1].num).ToString();
        if (mineType == MineType.Gold)
        {
            _imgMineMainIcon.spriteName = "New_JL_jingbi";
        }
        else
        {
            _imgMineMainIcon.spriteName = "New_JL_jingyan";
        }
        // An object from Pool is placed under the reward view's parent, at its position and scale
        // one. The reward view itself is then hidden, so only the moving object is seen.
        var c_GameObject = Pool.Get(_mineRewardObj);
        c_GameObject.transform.parent = _mineRewardObj.transform.parent;
        c_GameObject.transform.localScale = Vector3.one;
        c_GameObject.transform.localPosition = _mineRewardObj.transform.localPosition;
        _mineRewardObj.SetActive(false);
        var d = 1.0f;
        // The target is 150 units above the current local position, converted to world space
        // because iTween.MoveTo moves in world coordinates. Move and Destroy share d, so the
        // object vanishes as it arrives.
        Vector3 c_Vector3 = new Vector3(c_GameObject.transform.localPosition.x,
            c_GameObject.transform.localPosition.y + 150, c_GameObject.transform.localPosition.z);

        Vector3 pos = c_GameObject.transform.TransformPoint(c_Vector3);

        iTween.MoveTo(c_GameObject, pos, d);
        Destroy(c_GameObject, d);

        // The follow-up request waits for the same delay d as the animation.
        StartCoroutine(GetMyTreasure(d));
    }

    /// <summary>
    /// Waits for the animation to end, lets Update handle the finished state again, then sends
    /// request 39001 with no payload.
    /// </summary>
    private IEnumerator GetMyTreasure(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        _gettingReward = false;
        ProtocolManager.Send(39001, null);
    }

    /// <summary>
    /// Maps the clicked button name to a team index; an unknown name leaves index 0. These buttons
    /// always open the team panel with justCheck true.
    /// </summary>
    private void _OnClickSeeHero(GameObject go)
    {
        var c_Index = 0;
        switch (go.name)
        {
            case "btnSeeHero1":
                c_Index = 0;
                break;
            case "btnSeeHero2":
                c_Index = 1;
                break;
            case "btnSeeHero3":
                c_Index = 2;
                break;
        }

        {
            Facade.Instance.SendNotification("SHOW_TREASURE_MINETEAMPANEL",
                new TeamData()
                {
                    mineData = data.mineData,
                    teamData = _data.mineData.teamDatas[c_Index],
                    justCheck = true
                });
        }
    }

    /// <summary>
    /// Uses the same VIP mine cap as _OnClickBtnMine: mine_num of the template row at the player's
    /// VIP level. For example, a cap of 2 with two mines already held shows a hint and stops.
    /// Otherwise it clears isMine, records this mine's id in resetMineId and opens the formation
    /// module.
    /// </summary>
    private void _OnClickDispatch(GameObject go)
    {
        var c_MaxMineNum = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].mine_num;
        var c_MineTreasureData = TreasureManager.Instance.meTreasureData;
        if (c_MineTreasureData != null && c_MineTreasureData.mineDatas.Length >= c_MaxMineNum)
        {
            Hint.Show(OTManager.Get("gui_treasure_maxMine"));
            return;
        }
        TreasureManager.Instance.isMine = false;
        TreasureManager.Instance.resetMineId = _data.mineData.id;
        var data = new MutualFormation() {type = 12, onConfirm = _OnConfirm};
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), data);
    }

    /// <summary>
    /// Confirm callback handed to MutualFormation; confirming does nothing further here.
    /// </summary>
    private void _OnConfirm()
    {
    }

    /// <summary>
    /// Sets the claim flag so only this item handles the resulting GET_MINE_REWARD event, then
    /// sends request 39013 with the mine id.
    /// </summary>
    private void _OnClickGetReward(GameObject go)
    {
        _claimingReward = true;
        ProtocolManager.Send(39013, _data.mineData.id);
    }

    /// <summary>
    /// A player without a guild gets a hint, and no invite notification is sent.
    /// </summary>
    private void _OnClickBtnInvite(GameObject go)
    {
        if(GuildManager.instance.isHaveGuild == false)
        {
            Hint.Show(OTManager.Get("gui_treasure_needJoinGuild"));
            return;
        }
        Facade.Instance.SendNotification("SHOW_TREASURE_INVITEALERT", _data.mineData);
    }

    /// <summary>
    /// Fills the mine layout in order: totals and speed, then icons and background by template
    /// type, then the invite and hero buttons for the team count. Only team counts from 1 to 3
    /// change the buttons; any other count leaves them as they were.
    /// </summary>
    public void UpdateMinePanel()
    {
        if (_data.mineData != null)
        {
            _txtResNum.text = _data.mineData.totalResource.ToString();
            _txtSpeed.text = _data.mineData.mineSpeed.ToString() + OTManager.Get("treasure_speed");

            var c_MineTpl = TPLManager.instance.GetMineById(_data.mineData.cfgId);
            //mineType 1金币2经验
            if (c_MineTpl.type == 1)
            {
                mineType = MineType.Gold;
                _imgResIcon1.spriteName = "New_JL_jingbi";
                _imgResIcon2.spriteName = "New_JL_jingbi";
                _imgMineReward.spriteName = "New_JL_jingbi";
                _goldBg.SetActive(true);
                _expBg.SetActive(false);
            }
            else
            {
                mineType = MineType.EXP;
                _imgResIcon1.spriteName = "New_JL_jingyan";
                _imgResIcon2.spriteName = "New_JL_jingyan";
                _imgMineReward.spriteName = "New_JL_jingyan";
                _goldBg.SetActive(false);
                _expBg.SetActive(true);
            }
            // btnHero always stands for team 0; slots 1 and 2 show either a hero button or an
            // invite button. For example, with two teams btnHero1 shows for team 1 and btnInvite2
            // stays for the empty slot.
            switch (_data.mineData.teamDatas.Length)
            {
                case 1:
                    _btnInvite1.gameObject.SetActive(true);
                    _btnInvite2.gameObject.SetActive(true);
                    _btnHero1.gameObject.SetActive(false);
                    _btnHero2.gameObject.SetActive(false);
                    break;
                case 2:
                    _btnInvite1.gameObject.SetActive(false);
                    _btnInvite2.gameObject.SetActive(true);
                    _btnHero1.gameObject.SetActive(true);
                    _btnHero2.gameObject.SetActive(false);
                    break;
                case 3:
                    _btnInvite1.gameObject.SetActive(false);
                    _btnInvite2.gameObject.SetActive(false);
                    _btnHero1.gameObject.SetActive(true);
                    _btnHero2.gameObject.SetActive(true);
                    break;
            }
        }
        // Invite mode hides both progress views and lists teams: see-hero button i for each
        // existing team, and dispatch button i-1 for each empty slot i. With two teams, see1 and
        // see2 show, dispatch1 is hidden, see3 is hidden and dispatch2 shows.
        if (_data.isInivte)
        {
            _mineingObj.SetActive(false);
            _mineFinshedObj.SetActive(false);
            _dispathTeam.SetActive(true);
            for (int i = 0; i < btnSeeHeroArr.Length; ++i)
            {
                if (i < _data.mineData.teamDatas.Length)
                {
                    btnSeeHeroArr[i].gameObject.SetActive(true);
                    if (i > 0)
                    {
                        btnDispathArr[i - 1].gameObject.SetActive(false);
                    }
                }
                else
                {
                    btnSeeHeroArr[i].gameObject.SetActive(false);
                    btnDispathArr[i - 1].gameObject.SetActive(true);
                }
            }
        }
        else
        {
        }
    }


    private GameObject _plunderObj;
    private GameObject _winObj;
    private GameObject _rewardObj;
    private UIButton _btnReFind;
    private UIButton[] _btnDefHeroArr = new UIButton[3];

    private UILabel _txtPlunderNum;
    private UILabel _txtEndTime;
    private UILabel _txtFindCost;

    private UISprite _imgResIcon;
    private UISprite _imgMainIcon;
    private UISprite _imgReward;

    private UILabel _txtMainNum;
    private UILabel _txtSubNum;
    private GameObject _plunderGoldBg;
    private GameObject _plunderExpBg;

    /// <summary>
    /// Only a win changes anything; a loss leaves the view untouched. With rewards present it shows
    /// the win view with the first reward's first two amounts and the icon for the target's mine
    /// type; with none it redraws the plunder panel.
    /// </summary>
    public void UpdatePlunder(bool isWin)
    {
        if (isWin)
        {
            if (TreasureManager.Instance.treasureReward.Length > 0)
            {
                _winObj.gameObject.SetActive(true);
                _plunderObj.gameObject.SetActive(false);
                _txtMainNum.text = TreasureManager.Instance.treasureReward[0].GoodsSpecs[0].num.ToString();
                _txtSubNum.text = TreasureManager.Instance.treasureReward[0].GoodsSpecs[1].num.ToString();

                var c_PlunderTreasureData = TreasureManager.Instance.nowPlunderTreasure;
                var c_MineTpl = TPLManager.instance.GetMineById(c_PlunderTreasureData.cfgId);
                if (c_MineTpl.type == 1)
                {
                    _imgMainIcon.spriteName = "New_JL_jingbi";
                }
                else
                {
                    _imgMainIcon.spriteName = "New_JL_jingyan";
                }
            }
            else
            {
                _UpdatePlunderPanel();
            }
        }
        else
        {
          
        }
    }

    /// <summary>
    /// Countdown step in seconds; timeTemp collects frame time until it exceeds this value. The
    /// mine and plunder branches share it, but they test different types, so only one applies to an
    /// item.
    /// </summary>
    private int timeInterval = 1;
    private float timeTemp = 0;

    /// <summary>
    /// Ticks at most once per second: when the accumulator passes one second, the remaining time in
    /// the shared data object loses one whole second and the label is redrawn. Remaining time is
    /// therefore counted down locally, not read from a clock.
    /// </summary>
    void Update()
    {
        timeTemp += Time.deltaTime;
        if (_data.type == ItemType.MINE && _data.mineData != null && timeTemp > timeInterval)
        {
            // Once the mine is finished and no reward animation is running, this shows the collect
            // view and returns without resetting timeTemp. The block then repeats every frame
            // until the data changes.
            if (_data.mineData.lastTime <= 0 && !_gettingReward)
            {
                _txtMineTime.text = OTManager.Get("gui_treasure_lessTime", 0.ToString(), 0.ToString());
                _mineFinshedObj.SetActive(true);
                _mineingObj.SetActive(false);
                return;
            }
            timeTemp = 0;
            _data.mineData.lastTime -= timeInterval;
            // Minutes are rounded up for display, except at 59. For example, 3724 s left gives
            // hour 1 and min 124/60 = 2, raised to 3, shown as 1 h 3 min.
            var hour = _data.mineData.lastTime / 3600;
            var min = _data.mineData.lastTime % 3600 / 60;
            if (min < 59)
            {
                min++;
            }
            _txtMineTime.text = OTManager.Get("gui_treasure_lessTime", hour.ToString(), min.ToString());
        }
        var c_PlunderTreasureData = TreasureManager.Instance.nowPlunderTreasure;
        if (_data.type == ItemType.PLUNDER && c_PlunderTreasureData != null && timeTemp > timeInterval)
        {
            // When time runs out, the shared plunder target is cleared and the mediator's treasure
            // panel, if open, is told to drop the plunder entry.
            if (c_PlunderTreasureData.lastTime <= 0)
            {
                TreasureManager.Instance.nowPlunderTreasure = null;
                var c_TreasureMediator = Facade.Instance.RetrieveMediator(TreasureMediator.NAME) as TreasureMediator;
                if (c_TreasureMediator._treasurePanel != null)
                {
                    c_TreasureMediator._treasurePanel.AddPlunderTreasureData(null);
                }
                return;
            }
            timeTemp = 0;
            c_PlunderTreasureData.lastTime -= timeInterval;
            // For example, 124 s left is shown as 2 min 4 s.
            var min1 = c_PlunderTreasureData.lastTime / 60;
            var second = c_PlunderTreasureData.lastTime % 60;
            _txtEndTime.text = OTManager.Get("gui_treasure_plunderTime", min1.ToString(), second.ToString());
        }
    }

    /// <summary>
    /// Opens the team panel for team 0, 1 or 2 by button name. justCheck is true when that team's
    /// playerId differs from the local player's.
    /// </summary>
    private void _OnClickBtnHero(GameObject go)
    {
        bool isOthersTeam = false;
        {
            switch (go.name)
            {
                case "btnHero":
                    isOthersTeam = _data.mineData.teamDatas[0].playerId != PlayerManager.me.playerId;
                    Facade.Instance.SendNotification("SHOW_TREASURE_MINETEAMPANEL", new TeamData()
                    {
                        mineData = data.mineData,
                        teamData = _data.mineData.teamDatas[0],
                        justCheck = isOthersTeam
                    });
                    break;
                case "btnHero1":
                    isOthersTeam = _data.mineData.teamDatas[1].playerId != PlayerManager.me.playerId;
                    Facade.Instance.SendNotification("SHOW_TREASURE_MINETEAMPANEL", new TeamData()
                    {
                        mineData = data.mineData,
                        teamData = _data.mineData.teamDatas[1],
                        justCheck = isOthersTeam
                    });
                    break;
                case "btnHero2":
                    isOthersTeam = _data.mineData.teamDatas[2].playerId != PlayerManager.me.playerId;
                    Facade.Instance.SendNotification("SHOW_TREASURE_MINETEAMPANEL", new TeamData()
                    {
                        mineData = data.mineData,
                        teamData = _data.mineData.teamDatas[2],
                        justCheck = isOthersTeam
                    });
                    break;
            }
        }
    }

    /// <summary>
    /// Plunder counterpart of _InitMineReference. It wires the three defender buttons, the
    /// re-search button (which shares _OnClickBtnFind with the menu) and the win view click, and
    /// starts with the reward and win views hidden.
    /// </summary>
    private void _InitPlunderReference()
    {
        _plunderObj = UIUtil.GetChildByName<Transform>(_plunderItem.gameObject, "plunderObj", true).gameObject;
        _winObj = UIUtil.GetChildByName<Transform>(_plunderItem.gameObject, "winObj", true).gameObject;
        _rewardObj = UIUtil.GetChildByName<Transform>(_plunderItem.gameObject, "rewardObj", true).gameObject;
        _plunderGoldBg = UIUtil.GetChildByName<Transform>(_plunderItem.gameObject, "plunderGoldBg", true).gameObject;
        _plunderExpBg = UIUtil.GetChildByName<Transform>(_plunderItem.gameObject, "plunderExpBg", true).gameObject;

        var c_UIButtons = GetComponentsInChildren<UIButton>(true);
        _btnReFind = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnReFind");
        for (int i = 0; i < _btnDefHeroArr.Length; ++i)
        {
            _btnDefHeroArr[i] = UIUtil.GetComponentByName<UIButton>(c_UIButtons, "btnDefHero" + (i + 1));
            Pool.GetComponent<UIEventListener>(_btnDefHeroArr[i]).onClick = _OnClickBtnDefHero;
        }

        var c_UILabels = GetComponentsInChildren<UILabel>(true);
        _txtPlunderNum = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtPlunderNum");
        _txtEndTime = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtEndTime");
        _txtFindCost = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtFindCost");

        _txtMainNum = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtMainNum");
        _txtSubNum = UIUtil.GetComponentByName<UILabel>(c_UILabels, "txtSubNum");

        var c_UISprites = GetComponentsInChildren<UISprite>(true);
        _imgResIcon = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgResIcon");
        _imgMainIcon = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgMainIcon");
        _imgReward = UIUtil.GetComponentByName<UISprite>(c_UISprites, "imgReward");

        _rewardObj.SetActive(false);
        _winObj.SetActive(false);

        Pool.GetComponent<UIEventListener>(_btnReFind).onClick = _OnClickBtnFind;
        Pool.GetComponent<UIEventListener>(_winObj).onClick = _OnClickWinObj;
    }

    /// <summary>
    /// _claimingReward is set by the collect click and cleared when GetMineReward handles the
    /// event. _gettingReward stays true from then until GetMyTreasure's delay ends.
    /// </summary>
    private bool _gettingReward = false;
    private bool _claimingReward = false;

    /// <summary>
    /// Tapping the win view plays the same rise-and-destroy animation as the mine reward, using the
    /// plunder reward view. A coroutine then removes the plunder data after the same delay.
    /// </summary>
    private void _OnClickWinObj(GameObject go)
    {
        _winObj.SetActive(false);
        _rewardObj.SetActive(true);
        var c_GameObject = Pool.Get(_rewardObj);
        c_GameObject.transform.parent = _rewardObj.transform.parent;
        c_GameObject.transform.localScale = Vector3.one;
        c_GameObject.transform.localPosition = _rewardObj.transform.localPosition;
        _rewardObj.SetActive(false);
        var d = 1.0f;
        Vector3 c_Vector3 = new Vector3(c_GameObject.transform.localPosition.x,
            c_GameObject.transform.localPosition.y + 150, c_GameObject.transform.localPosition.z);

        Vector3 pos = c_GameObject.transform.TransformPoint(c_Vector3);

        iTween.MoveTo(c_GameObject, pos, d);
        Destroy(c_GameObject, d);

        StartCoroutine(RemovePlunderData(d));
    }

    /// <summary>
    /// Sends the notification without a body once the animation delay has passed.
    /// </summary>
    private IEnumerator RemovePlunderData(float time)
    {
        yield return new WaitForSeconds(time);
        Facade.Instance.SendNotification("REMOVE_PLUNDER_DATE");
    }


    /// <summary>
    /// Shows one defender button per team of the current target, up to three; each shows the arrow
    /// or the wiped-out label depending on isTeamDead. Icons and background follow the mine
    /// template type. The find-cost label is refreshed even when there is no target.
    /// </summary>
    private void _UpdatePlunderPanel()
    {
        _plunderObj.SetActive(true);
        var c_PlunderTreasureData = TreasureManager.Instance.nowPlunderTreasure;
        if (c_PlunderTreasureData != null)
        {
            _txtPlunderNum.text = c_PlunderTreasureData.canPlunderNum.ToString();
            for (int i = 0; i < _btnDefHeroArr.Length; ++i)
            {
                // Both child views are looked up under each button, including inactive ones, so
                // they can be switched on again.
                var c_UISprite =
                    UIUtil.GetChildByName<UISprite>(_btnDefHeroArr[i].gameObject, "imgArrow", true);
                var c_UILabel = UIUtil.GetChildByName<UILabel>(_btnDefHeroArr[i].gameObject, "txtWipeOut", true);
                if (i < c_PlunderTreasureData.teamDatas.Length)
                {
                    _btnDefHeroArr[i].gameObject.SetActive(true);
                    bool isDead = isTeamDead(c_PlunderTreasureData.teamDatas[i]);

                    c_UISprite.gameObject.SetActive(!isDead);
                    c_UILabel.gameObject.SetActive(isDead);
                }
                else
                {
                    _btnDefHeroArr[i].gameObject.SetActive(false);
                }
            }
            var c_MineTpl = TPLManager.instance.GetMineById(c_PlunderTreasureData.cfgId);
            if (c_MineTpl.type == 1)
            {
                _imgResIcon.spriteName = "New_JL_jingbi";
                _imgReward.spriteName = "New_JL_jingbi";
                _plunderGoldBg.SetActive(true);
                _plunderExpBg.SetActive(false);
            }
            else
            {
                _imgResIcon.spriteName = "New_JL_jingyan";
                _imgReward.spriteName = "New_JL_jingyan";
                _plunderGoldBg.SetActive(false);
                _plunderExpBg.SetActive(true);
            }
        }
        var c_MineTreasureData = TreasureManager.Instance.meTreasureData;
        if (c_MineTreasureData != null)
        {
            _txtFindCost.text = c_MineTreasureData.researchCost.ToString();
        }
    }

    /// <summary>
    /// True when heroIds is null or empty, or when every hero's current HP is exactly 0. A single
    /// hero with nonzero HP makes it false; for example, HP {0, 0, 5} gives false.
    /// </summary>
    private bool isTeamDead(MineTeamData teamData)
    {
        var returnValue = true;
        if (teamData.heroIds != null)
        {
            for (int j = 0; j < teamData.heroIds.Length; ++j)
            {
                if (teamData.heroIds[j].heroCurrentHp != 0)
                {
                    returnValue = false;
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// The null checks are needed because each label is resolved only after its layout has been
    /// shown once: _txtFindCost by the plunder layout, _txtPlunderCost by the menu layout.
    /// </summary>
    public void UpdateResearchCost()
    {
        var c_MineTreasureData = TreasureManager.Instance.meTreasureData;
        if (c_MineTreasureData != null)
        {
            if (_txtFindCost != null)
            {
                _txtFindCost.text = c_MineTreasureData.researchCost.ToString();
            }
            if (_txtPlunderCost != null)
            {
                _txtPlunderCost.text = c_MineTreasureData.researchCost.ToString();
            }
        }
    }

    /// <summary>
    /// Payload of SHOW_TREASURE_MINETEAMPANEL. justCheck is true for see-hero buttons and for teams
    /// owned by other players.
    /// </summary>
    public class TeamData
    {
        public MineData mineData;
        public MineTeamData teamData;
        public bool justCheck = false;
    }

    /// <summary>
    /// Takes the index from the button's 1-based suffix, and unknown names give 0; only the index
    /// is sent.
    /// </summary>
    private void _OnClickBtnDefHero(GameObject go)
    {
        var c_Index = 0;
        switch (go.name)
        {
            case "btnDefHero1":
                c_Index = 0;
                break;
            case "btnDefHero2":
                c_Index = 1;
                break;
            case "btnDefHero3":
                c_Index = 2;
                break;
        }
        Facade.Instance.SendNotification("SHOW_TREASUREDEFTEAMPANEL", c_Index);
    }

    /// <summary>
    /// Checks run in order. Too few coins opens the money alert and stops. If isAttacked holds, a
    /// confirmation alert showing the cost (with isMaskEnableTouch off) must be accepted first.
    /// Otherwise the search starts at once.
    /// </summary>
    private void _OnClickBtnFind(GameObject go)
    {
        var c_MineTreasureData = TreasureManager.Instance.meTreasureData;
        if (PlayerManager.me.playerCoin < c_MineTreasureData.researchCost)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);
            return;
        }
        if (isAttacked())
        {
            var c_Alert = Pool.GetUI<Alert>("GUI_Alert", true);
            c_Alert.content = OTManager.Get("gui_treasure_findtips", c_MineTreasureData.researchCost.ToString());
            c_Alert.RegisterOnOK(_ResearchTreasure);
            c_Alert.isMaskEnableTouch = false;
            return;
        }
        _ResearchTreasure();
    }

    /// <summary>
    /// Turns the search effect on through TreasureManager's event, then sends request 39003 with no
    /// payload.
    /// </summary>
    private void _ResearchTreasure()
    {
        EventManager.instance.DispatchEvent(TreasureManager.Instance, TreasureManager.SHOWORHIDERESEARCHEFFECT, true);
        ProtocolManager.Send(39003, null);
    }

    /// <summary>
    /// True if any hero in any team of the current target has current HP other than -1. For
    /// example, HP {-1, -1, 0} gives true and all -1 gives false; with no target it is false.
    /// </summary>
    private bool isAttacked()
    {
        bool returnValue = false;
        var c_PlunderTreasureData = TreasureManager.Instance.nowPlunderTreasure;
        if (c_PlunderTreasureData != null)
        {
            for (int i = 0; i < c_PlunderTreasureData.teamDatas.Length; ++i)
            {
                for (int j = 0; j < c_PlunderTreasureData.teamDatas[i].heroIds.Length; ++j)
                {
                    if (c_PlunderTreasureData.teamDatas[i].heroIds[j].heroCurrentHp != -1)
                    {
                        returnValue = true;
                    }
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Compares the mines held against the VIP template's mine_num. When no treasure data is loaded
    /// the check is skipped and the select panel opens.
    /// </summary>
    private void _OnClickBtnMine(GameObject go)
    {
        var c_MaxMineNum = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].mine_num;
        var c_MineTreasureData = TreasureManager.Instance.meTreasureData;
        if (c_MineTreasureData != null && c_MineTreasureData.mineDatas.Length >= c_MaxMineNum)
        {
            Hint.Show(OTManager.Get("gui_treasure_maxMine"));
            return;
        }
        Facade.Instance.SendNotification("SHOW_TREASURESELECTPANEL");
    }

    /// <summary>
    /// Values match the template's type field: type 1 sets Gold, and any other value is treated as
    /// EXP in UpdateMinePanel.
    /// </summary>
    public enum MineType
    {
        Gold = 1,
        EXP = 2
    }

    // Use this for initialization
    void Awake()
    {
        // UpdateThreasureItem needs these three roots, so they must be found before data is
        // assigned; the null checks keep any already-set reference.
        if (null == _menuItem)
            _menuItem = UIUtil.GetChildByName<Transform>(this.gameObject, "MenuItem");
        if (null == _mineItem)
            _mineItem = UIUtil.GetChildByName<Transform>(this.gameObject, "MineItem");
        if (null == _plunderItem)
            _plunderItem = UIUtil.GetChildByName<Transform>(this.gameObject, "PlunderItem");
    }

    void Start()
    {

    }

    /// <summary>
    /// Each detach is guarded because only layouts that were shown have resolved controls. The
    /// GET_MINE_REWARD listener must be removed here, since it is registered on
    /// TreasureManager.Instance rather than on this object.
    /// </summary>
    void OnDestroy()
    {
        if (_btnMine != null)
        {
            Pool.GetComponent<UIEventListener>(_btnMine).onClick -= _OnClickBtnMine;
        }
        if (_btnFind != null)
        {
            Pool.GetComponent<UIEventListener>(_btnFind).onClick -= _OnClickBtnFind;
        }
        if (_btnHero != null)
        {
            Pool.GetComponent<UIEventListener>(_btnHero).onClick -= _OnClickBtnHero;
        }
        for (int i = 0; i < _btnDefHeroArr.Length; ++i)
        {
            if (_btnDefHeroArr[i] != null)
            {
                Pool.GetComponent<UIEventListener>(_btnDefHeroArr[i]).onClick -= _OnClickBtnDefHero;
            }
        }
        if (_btnReFind != null)
        {
            Pool.GetComponent<UIEventListener>(_btnReFind).onClick -= _OnClickBtnFind;
        }
        if (_mineFinshedObj != null)
        {
            Pool.GetComponent<UIEventListener>(_mineFinshedObj).onClick -= _OnClickGetReward;
        }
        EventManager.instance.RemoveEventListener(TreasureManager.Instance, TreasureManager.GET_MINE_REWARD, GetMineReward);
    }
}
