/*
 * Runs a box-opening lottery screen. Twenty-two reward cells are laid out as a rectangular ring,
 * and a highlight runs around them, speeds up, then slows to stop on the backpack proxy's
 * lotteryBoxIndex. After the stop, each new award flies from that cell into a strip paged eight
 * awards at a time. _Init looks up references, wires the listeners, builds the ring before filling
 * it, and creates a separate UIPanel for the flying copies. StartSpine blocks touch, and each
 * award's move callback unblocks it and refreshes the ring and strip. _awardPhalanxIndex and the
 * page persist between spins, so a later spin only spawns awards past those already shown.
 */
using Basic.Managers;
using UnityEngine;
using PureMVC.Patterns;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Basic;

/// <summary>
/// 宝箱抽奖界面.
/// </summary>
public class BoxLotteryPanel : Panel
{
    #region 私有变量(Private Field)

    /// <summary>
    /// Number of ring cells. Every cell index wraps modulo this value, and the box config must
    /// supply at least this many entries.
    /// </summary>
    private const int MAX_LOTTERY_BOX_COUNT = 22;
    /// <summary>
    /// Column count passed to awardPhalanx.Reset.
    /// </summary>
    private const int MAX_COLUMN_COUNT = 8;
    private const int MAX_ROW_COUNT = 3;
    /// <summary>
    /// Awards per strip page. Award n belongs to page n / 8 and goes to slot n % 8.
    /// </summary>
    private const int MAX_AWARDS_COUNT = 8;

    private Layout_BoxLotteryPanel _mLayout;

    private UILabel _txtBoxCount;
    private UISprite _imgBoxIcon;
    private UISprite _imgBoxGrade;
    private UIButton _btnClose;
    private UIButton _btnUse;
    private UIButton _btnMultiUse;
    private UITexture _imgHero;
    private UIButton _btnRight;
    private UIButton _btnLeft;

    private Phalanx awardPhalanx;
    private HeroAnimationWatcher _heroWather;
    private GameObject goTemplate;
    private List<GameObject> _awardList = new List<GameObject>();
    /// <summary>
    /// Ring cells cloned from goTemplate, in ring order. Index i matches config entry i and the
    /// proxy's lotteryBoxIndex.
    /// </summary>
    private List<GameObject> _items = new List<GameObject>();
    private GoodsEntity _good;
    /// <summary>
    /// Seconds between highlight moves during a spin. It is reused as the 0.1 s gap between award
    /// flights.
    /// </summary>
    private float _interval;
    /// <summary>
    /// Highlight moves made in the current spin. The first 66 speed up and later ones slow down.
    /// </summary>
    private int _step;
    /// <summary>
    /// Currently highlighted cell. It is kept across spins, so the next spin starts where the last
    /// one stopped.
    /// </summary>
    private int _currentIndex;
    /// <summary>
    /// Moves left in the slow-down phase. -1 means the count is not yet computed for this spin.
    /// </summary>
    private int _remainedStep = -1;
    /// <summary>
    /// Duration in seconds of each award flight in _Move.
    /// </summary>
    private float _moveTime = 1f;

    /// <summary>
    /// Index of the last award spawned so far, or -1 before any. Only awards up to this index are
    /// listed in the strip.
    /// </summary>
    private int _awardPhalanxIndex = -1;
    /// <summary>
    /// Zero-based strip page. Page p shows awards p*8 to p*8+7.
    /// </summary>
    private int _currentPage;

    private UIPanel _uiPanel;
    #endregion


    #region 属性(Property)
    /// <summary>
    /// 取得LayOut.
    /// </summary>
    private Layout_BoxLotteryPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BoxLotteryPanel>();
            }
            return _mLayout;
        }
    }

    private int _spacing
    {
        get { return _layout.spacing; }
    }

    private int _padding
    {
        get { return _layout.padding; }
    }

    private float _scale
    {
        get { return _layout.scale; }
    }

    private BackPackProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy; }
    }
    #endregion

    #region 方法(Method)

    protected override void _PreStart() { isPopup = true; hasMask = true; }

    protected override void _Init()
    {
        _currentIndex = 0;
        _currentPage = 0;
        _InitReference();
        _InitListener();

        // Takes config entries whose goods type is 6 and uses the first two for the hero preview.
        // With fewer than two, it only logs an error and the preview stays as InitContent left it.
        List<ItemGoods> heroItems = TPLManager.instance.GetBoxLotteryItems(_proxy.GetCurrentBoxId()).FindAll(item => item.goodsEntity.type == 6);
        if (heroItems.Count < 2)
        {
            Log.Error("配置的英雄不足两个");
        }
        else
        {
            _heroWather.UpdateContent(heroItems[0].goodsEntity.subtype, heroItems[1].goodsEntity.subtype);
        }


        // The ring cells must exist before UpdateBoxLotteryPanel indexes _items[0..21].
        _CreateBoxItems();
        UpdateBoxLotteryPanel();
        _UpdateBoxLotteryAwards();


        _CreatePanel();
    }

    /// <summary>
    /// Creates an extra UIPanel under the 2D UI layer to parent the award copies. Its depth is
    /// AdjustPanelDepth() + 1, and a further 5 when this panel is not in allPanels.
    /// </summary>
    private void _CreatePanel()
    {

        _uiPanel = new GameObject("AwardPanel").AddComponent<UIPanel>();
        _uiPanel.transform.parent = Scene.Instance.uiLayer2D;
        _uiPanel.transform.localPosition = Vector3.zero;
        _uiPanel.transform.localScale = Vector3.one;
        _uiPanel.depth = AdjustPanelDepth() + 1;
        if (!allPanels.Contains(this)) _uiPanel.depth += 5;

    }



    /// <summary>
    /// Finds child widgets by name, including inactive ones. The listeners, ring and strip all use
    /// these fields, so this runs first in _Init.
    /// </summary>
    private void _InitReference()
    {
        UILabel[] allLabel = GetComponentsInChildren<UILabel>(true);
        _txtBoxCount = UIUtil.GetComponentByName<UILabel>(allLabel, "txtBoxCount");

        UISprite[] allSprite = GetComponentsInChildren<UISprite>(true);
        _imgBoxIcon = UIUtil.GetComponentByName<UISprite>(allSprite, "imgBoxIcon");
        _imgBoxGrade = UIUtil.GetComponentByName<UISprite>(allSprite, "imgBoxGrade");


        UIButton[] allButton = GetComponentsInChildren<UIButton>(true);
        _btnClose = UIUtil.GetComponentByName<UIButton>(allButton, "btnClose");
        _btnUse = UIUtil.GetComponentByName<UIButton>(allButton, "btnUse");
        _btnMultiUse = UIUtil.GetComponentByName<UIButton>(allButton, "btnMultiUse");
        _btnRight = UIUtil.GetComponentByName<UIButton>(allButton, "btnRight");
        _btnLeft = UIUtil.GetComponentByName<UIButton>(allButton, "btnLeft");

        UITexture[] allTexture = GetComponentsInChildren<UITexture>(true);
        _imgHero = UIUtil.GetComponentByName<UITexture>(allTexture, "imgHero");
        _heroWather = Pool.GetComponent<HeroAnimationWatcher>(_imgHero);
        _heroWather.InitContent();

        // conItem is the template for both ring cells and flying copies. It is hidden so that only
        // the clones are visible.
        goTemplate = UIUtil.GetChildByName<Transform>(gameObject, "conItem", true).gameObject;
        goTemplate.SetActive(false);

        Phalanx[] allPhalanx = GetComponentsInChildren<Phalanx>(true);
        awardPhalanx = UIUtil.GetComponentByName<Phalanx>(allPhalanx, "awardPhalanx");

        awardPhalanx.Reset(1, MAX_COLUMN_COUNT, MAX_AWARDS_COUNT);

    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnUse).onClick += _OnClickBtnUse;
        Pool.GetComponent<UIEventListener>(_btnMultiUse).onClick += _OnClickBtnMultiUse;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick += _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick += _OnClickBtnLeft;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_BOX_LOTTERY_PANEL");
    }

    /// <summary>
    /// Uses a single box only if the backpack still holds the current box for the proxy's getTime.
    /// _good comes from the last UpdateBoxLotteryPanel call.
    /// </summary>
    private void _OnClickBtnUse(GameObject go)
    {
        ItemGoods goods = ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId(), _proxy.getTime);
        if (goods != null && goods.num > 0)
        {
            Facade.Instance.SendNotification("use_goods", new int[] { 0, _good.id, 1, goods.getTime });
        }
        else
        {
            Log.Error("物品长度小于0");
        }
    }

    /// <summary>
    /// Passes the current box id to BACKPACK_SHOW_USE_PANEL, under the same stock check as a single
    /// use.
    /// </summary>
    private void _OnClickBtnMultiUse(GameObject go)
    {

        ItemGoods goods = ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId(), _proxy.getTime);
        if (goods != null && goods.num > 0)
        {
            Facade.Instance.SendNotification("BACKPACK_SHOW_USE_PANEL", _proxy.GetCurrentBoxId());
        }
        else
        {
            Log.Error("物品长度小于0");
        }

    }

    /// <summary>
    /// Starts a spin. It disables touch, resets the counters and starts with a popOutTime wait.
    /// lotteryBoxIndex is read only when the fast phase ends, so it must be set by then.
    /// </summary>
    public void StartSpine()
    {
        UICamera.disableTouch = true;
        _interval = popOutTime;
        _step = 0;
        _remainedStep = -1;
        StartCoroutine(_Spine());
    }

    private IEnumerator _Spine()
    {
        while (true)
        {
            yield return new WaitForSeconds(_interval);

            if (_step < 66)
            {
                // Each wait shortens by 0.05 s only while the result stays above zero, so the wait
                // never reaches zero.
                if (_interval - 0.05f > float.Epsilon)
                {
                    _interval -= 0.05f;
                }
                _currentIndex = (_currentIndex + 1) % MAX_LOTTERY_BOX_COUNT;
                UpdateBoxLotteryItemState(_currentIndex);
            }
            else
            {
                if (_remainedStep == -1)
                {
                    // Counts the moves needed to land on the target. Example: current 5 and target
                    // 3 give 3-5+22 = 20 moves, and 5+20 = 25 wraps to 3. A target equal to the
                    // current cell gives 22, a full lap.
                    _remainedStep = _proxy.lotteryBoxIndex - _currentIndex + MAX_LOTTERY_BOX_COUNT;
                }
                if (_remainedStep != 0)
                {
                    // Each step moves the wait a 1/remaining share back toward popOutTime. At
                    // remaining 1 it becomes exactly popOutTime, so the highlight decelerates
                    // smoothly.
                    _interval += (popOutTime - _interval) / _remainedStep;
                    _remainedStep--;
                }
                _currentIndex = (_currentIndex + 1) % MAX_LOTTERY_BOX_COUNT;
                UpdateBoxLotteryItemState(_currentIndex);
                // Stops only once the countdown is spent and the highlight is on the target cell.
                // The awards are spawned after that.
                if (_currentIndex == _proxy.lotteryBoxIndex && _remainedStep == 0)
                {
                    //抽出物品，向转盘放置抽出的物品
                    StartCoroutine(_CreateBoxLotteryItem());
                    yield break;
                }

            }
            _step++;
        }
    }

    /// <summary>
    /// Spawns every award after _awardPhalanxIndex, one every 0.1 s, starting each at the landing
    /// cell's world position. Example: with 10 awards and none shown, award 8 gives 9 &gt; 8, so
    /// the strip turns to page 1 and that award flies to slot 0.
    /// </summary>
    private IEnumerator _CreateBoxLotteryItem()
    {
        _interval = 0.1f;
        while (_awardPhalanxIndex < _proxy.awards.Count - 1)
        {
            _awardPhalanxIndex++;
            GameObject go = NGUITools.AddChild(_uiPanel.gameObject, goTemplate);
            go.transform.position = _items[_currentIndex].transform.position;
            BoxLotteryItems boxLotteryItems = Pool.GetComponent<BoxLotteryItems>(go);
            boxLotteryItems.UpdateBoxLotteryItems(_proxy.awards[_awardPhalanxIndex],  1, false);
            go.SetActive(true);
            if (_awardPhalanxIndex + 1 > (_currentPage + 1) * MAX_AWARDS_COUNT) { _OnClickBtnRight(gameObject); }
            // On arrival, the callback re-enables touch and redraws the ring and strip. The strip
            // then lists every award spawned so far.
            MoveTo(go, awardPhalanx.items[_awardPhalanxIndex % 8].transform.position, true,() =>
            {
                UICamera.disableTouch = false;
                UpdateBoxLotteryPanel();
                _UpdateBoxLotteryAwards();
            },true);
            yield return new WaitForSeconds(_interval);
        }
    }

    public void MoveTo(GameObject go, Vector3 to, bool fadeOut, Action callback,bool isWorldPosMove=false)
    {
        StartCoroutine(_Move(go, to, fadeOut, callback,isWorldPosMove));
    }

    /// <summary>
    /// Moves the object linearly over _moveTime, once per frame. The last frame can push time past
    /// _moveTime, and Lerp clamps the factor, so the object ends exactly on target. With fadeOut,
    /// child widgets fade from 1 to 0 and the object is recycled before the callback.
    /// </summary>
    IEnumerator _Move(GameObject go, Vector3 to, bool fadeOut, Action callBack,bool isWorldPosMove)
    {
        Vector3 from = Vector3.zero;

        if (isWorldPosMove)
        {
            from = go.transform.position;
        }
        else
        {
            from = go.transform.localPosition;
        }

        float time = 0;

        while (time < _moveTime)
        {
            yield return null;
            time += Time.deltaTime;

            if (isWorldPosMove)
            {
                 go.transform.position = Vector3.Lerp(from, to, time / _moveTime);
            }
            else
            {
                go.transform.localPosition = Vector3.Lerp(from, to, time / _moveTime);
            }




            if (fadeOut)
            {
                float alpha = Mathf.Lerp(1, 0, time / _moveTime);
                UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget w in widgets)
                    w.alpha = alpha;
            }
        }

        if (fadeOut)
        {
            Pool.Recycle(go);
        }

        if (callBack != null)
            callBack();
    }


    protected override void _Dispose()
    {
        StopAllCoroutines();
        // StartSpine disabled touch, so closing mid-spin must restore it here.
        UICamera.disableTouch = false;

        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnUse).onClick -= _OnClickBtnUse;
        Pool.GetComponent<UIEventListener>(_btnMultiUse).onClick -= _OnClickBtnMultiUse;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick -= _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick -= _OnClickBtnLeft;

        _imgHero = null;

        if (_uiPanel != null)
        {
            Pool.Recycle(_uiPanel.gameObject);
            _uiPanel = null;
        }

        _proxy.ClearAwards();
    }

    /// <summary>
    /// Page buttons only shift _currentPage. _UpdateBoxLotteryAwards shows each button only when
    /// its page exists, which keeps the page in range.
    /// </summary>
    private void _OnClickBtnLeft(GameObject go)
    {
        _currentPage--;
        _UpdateBoxLotteryAwards();
    }

    private void _OnClickBtnRight(GameObject go)
    {
        _currentPage++;
        _UpdateBoxLotteryAwards();
    }

    private void _UpdateBoxLotteryAwards()
    {
        // Right appears when awards exist past this page, even ones not yet flown. Left appears
        // from page 1 on.
        _btnRight.gameObject.SetActive(_proxy.awards.Count > (_currentPage + 1) * MAX_AWARDS_COUNT);
        _btnLeft.gameObject.SetActive(_currentPage >= 1);

        List<ItemGoods> list = new List<ItemGoods>();
        if (_awardPhalanxIndex + 1 - _currentPage * MAX_AWARDS_COUNT > 0)
        {
            // Counts the spawned awards minus those on earlier pages, capped at 8. Example:
            // _awardPhalanxIndex 9 on page 1 gives min(10-8, 8) = 2, so awards 8 and 9 are listed
            // and the remaining slots get null.
            list = _proxy.awards.GetRange(_currentPage * MAX_AWARDS_COUNT, Mathf.Min(Mathf.Max(_awardPhalanxIndex + 1 - _currentPage * MAX_AWARDS_COUNT, 0), 8));
        }


        for (int i = 0; i < awardPhalanx.items.Count; i++)
        {
            if (i < list.Count)
            {
                Pool.GetComponent<BoxLotteryAwardItem>(awardPhalanx.items[i]).UpdateBoxLotteryAwardItem(list[i]);
            }
            else
            {
                Pool.GetComponent<BoxLotteryAwardItem>(awardPhalanx.items[i]).UpdateBoxLotteryAwardItem(null);
            }
        }
    }

    /// <summary>
    /// Shows the box icon, grade colour and held count (0 when none held), then redraws the 22
    /// cells from the box config. Cells of goods type 3 or 6 use the layout scale, and the cell at
    /// _currentIndex is highlighted. A config shorter than 22 entries logs an error and leaves the
    /// cells untouched.
    /// </summary>
    public void UpdateBoxLotteryPanel()
    {
        _good = ItemManager.instance.GetGoodsEntity(_proxy.GetCurrentBoxId());
        _imgBoxIcon.spriteName = _good.icon;
        _imgBoxGrade.color = ItemManager.instance.GetGradeColor(_good.quality);

        ItemGoods goods = ItemManager.instance.GetGoods(_proxy.GetCurrentBoxId(), _proxy.getTime);
        _txtBoxCount.text = goods == null ? "0" : goods.num.ToString();

        List<ItemGoods> itemGoodsList = TPLManager.instance.GetBoxLotteryItems(_proxy.GetCurrentBoxId());
        if (itemGoodsList.Count < MAX_LOTTERY_BOX_COUNT)
        {
            Log.Error("宝箱配置表长度不足" + itemGoodsList.Count);
            return;
        }
        for (int i = 0; i < MAX_LOTTERY_BOX_COUNT; i++)
        {

            Pool.GetComponent<BoxLotteryItems>(_items[i]).UpdateBoxLotteryItems(itemGoodsList[i], (itemGoodsList[i].goodsEntity.type == 3 || itemGoodsList[i].goodsEntity.type == 6) ? _scale : 1, i == _currentIndex);
        }

    }


    public void UpdateBoxLotteryItemState(int index)
    {
        // Clears the previous cell with wrap-around, so index 0 clears cell 21.
        Pool.GetComponent<BoxLotteryItems>(_items[(index - 1 + MAX_LOTTERY_BOX_COUNT) % MAX_LOTTERY_BOX_COUNT]).UpdateBoxLotteryItemsState(false);
        Pool.GetComponent<BoxLotteryItems>(_items[index]).UpdateBoxLotteryItemsState(true);
    }

    /// <summary>
    /// 生成转盘式宝箱子物品
    /// </summary>
    private void _CreateBoxItems()
    {

        // Builds the ring clockwise from the top-left, reusing existing clones and only
        // repositioning them. Cells 0-7 run right along the top, 8-11 step down from cell 7 by
        // padding, and 12-18 run left from cell 11. Cells 19-21 then climb from cell 18, so cell
        // 21 sits one padding below cell 0.
        for (int i = 0; i < MAX_LOTTERY_BOX_COUNT; i++)
        {
            if (_items.Count <= i)
            {
                GameObject template = NGUITools.AddChild(goTemplate.transform.parent.gameObject, goTemplate);
                template.name += i;
                template.SetActive(true);
                _items.Add(template);
            }

            if (i < 8)
            {
                _items[i].transform.localPosition = new Vector3(i * _spacing, 0f, 0f);
            }
            else if (i >= 8 && i <= 11)
            {
                _items[i].transform.localPosition = (_items[7].transform.localPosition + _padding * Vector3.down * (i + 1 - 8));
            }
            else if (i > 11 && i < 19)
            {
                // i - 8 - 3 is the number of steps from cell 11. Cell 18 is seven spacings left of
                // cell 11, which puts it at x = 0, under cell 0.
                _items[i].transform.localPosition = (_items[11].transform.localPosition + _spacing * Vector3.left * (i - 8 - 3));
            }
            else
            {
                _items[i].transform.localPosition = (_items[18].transform.localPosition + _padding * Vector3.up * (i + 1 - 8 - 3 - 8));
            }

        }
    }
    #endregion
}
