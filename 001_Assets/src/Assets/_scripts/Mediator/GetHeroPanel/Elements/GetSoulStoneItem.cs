/*
 * Shows one stage where a hero's soul stones drop and lets the player jump to it. UpdateItem looks
 * up the BookTurn for a stage id, fills the chapter and difficulty description and the stage name,
 * and decides from pass checks and player level whether the stage is open, storing that in isOk
 * next to bt. The click handler reads both: open stages enter the book module and request that
 * stage's content, and closed ones show a not-open hint. A click with isOk true relies on bt set
 * by the last UpdateItem.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;
using Config;

public class GetSoulStoneItem : MonoBehaviour
{
    #region layout
    private Layout_GetSoulStoneItem _mLayout;
    private Layout_GetSoulStoneItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetSoulStoneItem>();
            }
            return _mLayout;
        }
    }
    public UILabel desc
    { get { return _layout.desc; } }
    public UISprite imgItem
    { get { return _layout.imgItem; } }
    public UILabel name
    { get { return _layout.name; } }
    public UILabel sum
    { get { return _layout.sum; } }
    #endregion layout
    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    private Turn_data td;

    /// <summary>
    /// Stage found by the last UpdateItem; read by the click handler when isOk is true.
    /// </summary>
    private BookTurn bt;

    /// <summary>
    /// True only when the last UpdateItem found the stage open; starts false, so a click before any
    /// update shows the not-open hint.
    /// </summary>
    private bool isOk = false;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnBtnGotobornClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnBtnGotobornClick;
    }

    private void _OnBtnGotobornClick(GameObject go)
    {
        if (isOk)
        {
            // The level limit is checked again at click time before entering the stage.
            if (PlayerManager.me.playerLevel < bt.chapter.chapter.levelLimit)
            {
                Hint.Show(OTManager.Get("Hero_open_limit", bt.chapter.chapter.levelLimit.ToString()));
            }
            else
            {
                BookModule.EnterIn(true);
                Facade.Instance.SendNotification("GOTO_TURN_CONTENT",
                new object[] { bt.id, null });
                Audio.PlayClickOk();
            }
        }
        else
        {
            Hint.Show(OTManager.Get("Hero_level_not_open"));
        }

    }

    /// <summary>
    /// If no BookTurn exists for p, nothing changes and the previous texts and isOk stay in place.
    /// </summary>
    public void UpdateItem(int p)
    {
        bt = BookManager.instance.GetBookTurn(p);
        if (bt != null)
        {
            // The chapter number shown is the last two digits of the chapter template id, so 1203
            // is shown as 3.
            desc.text = OTManager.Get("Hero_goods_des", bt.chapter.chapter.tplID % 100 + "", bt.type == DotaType.Normal ? OTManager.Get("Hero_normal") : OTManager.Get("Hero_elite")); ;
            name.text = bt.turn.sname;
            if (bt.type == DotaType.Elite)//精英副本
            {
                // Elite stages also require the related normal chapter to be passed.
                if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && BookManager.instance.IsRelatedNormalChapterPassed(bt.chapter) && BookManager.instance.IsTurnPassed(bt)
                    && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
                {
                    Turn_data x = BookManager.instance.GetTurnData(bt);
                    int can = 0;
                    // Remaining attempts are maxTimes minus today's wipe count, capped at
                    // maxTimes, so maxTimes 3 with 1 wipe gives 2; with no turn data the full
                    // maxTimes is shown.
                    if (x != null)
                    can = Mathf.Min(bt.turn.maxTimes - x.wipe_times_today, bt.turn.maxTimes);
                    else
                    can =  bt.turn.maxTimes;
                    // Zero or negative counts use a separate text with a literal 0 out of
                    // maxTimes.
                    if (can > 0)
                    {
                        sum.text = OTManager.Get("Hero_has_item_count_des_common", can.ToString() + "", bt.turn.maxTimes.ToString()); ;
                    }
                    else
                    {
                        sum.text = OTManager.Get("Hero_has_item_count_des", 0 + "", bt.turn.maxTimes.ToString());
                    }
                    isOk = true;
                }
                else
                {
                    sum.text = OTManager.Get("Hero_not_open");
                    isOk = false;
                }
            }
            else
            {
                // Normal stages use the same checks without the related-chapter one and show no
                // attempt count.
                if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && BookManager.instance.IsTurnPassed(bt)
                    && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
                {
                    sum.text =string.Empty;
                    isOk = true;
                }else
                {
                    sum.text = OTManager.Get("Hero_not_open");
                    isOk = false;
                }
            }
        }
    }
}
