/*
 * Builds a chapter panel on a battle map: each button in the layout's btnTurn list stands for the
 * turn at the same index in a BookChapter. UpdateBattleChapterPanel sets each button's hit box,
 * enabled state, color and sprite from BookManager turn data, and places the parent BattlePanel's
 * shared arrow or finger guide. A click, whether from UIEventListener or one of the numbered
 * OnTurnClick methods, stores the turn id in BookManager, passes the turn data to the parent and
 * sends SHOW_BATTLE_LEVEL_PANEL. UpdateBattleChapterPanel must run before any click, because the
 * click path reads _bookChapter and _parent, which it sets. Guide visibility is shared with the
 * parent through ifShowArrow and its battlePanelInfos entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;
using Config;

public class BattleChapterPanel : MonoBehaviour
{
    public enum ArrowType
    {
        OLD,       //兼容旧设计
        ARROW,     //箭头
        FINGER,    //手势
    }

	private Layout_BattleChapterPanel _mLayout;

    /// <summary>
    /// The public UpdateBattleChapterPanel sets these four fields. _arrowType and _turnId change
    /// only when the incoming type is not OLD, so an OLD update keeps the earlier guide settings.
    /// </summary>
    protected BookChapter _bookChapter;
    protected ArrowType _arrowType;
    protected int _turnId;
    protected BattlePanel _parent;

    /// <summary>
    /// Fetches the layout component from the same GameObject on first use and caches it, so the
    /// properties below work as early as Awake.
    /// </summary>
    private Layout_BattleChapterPanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_BattleChapterPanel>();
			}
			return _mLayout;
		}
	}

	public List<UIButton> btnTurn 	{ get { return _layout.btnTurn; } }
    public int bigHeight            { get { return _layout.bigHeight; } }
    public int bigWidth             { get { return _layout.bigWidth; } }
    public int smallHeight          { get { return _layout.smallHeight; } }
    public int smallWidth           { get { return _layout.smallWidth; } }
    public string smallTurnPassedSprite { get { return _layout.smallTurnPassedSprite; } }
    public string smallTurnUnpassedSprite { get { return _layout.smallTurnUnpassedSprite; } }
    public string smallTurnNowSprite { get { return _layout.smallTurnNowSprite; } }
    public GameObject goArrow { get { return _layout.goArrow; } }
    public GameObject goFinger { get { return _layout.goFinger; } }

    private void Awake()
    {
        _Init();
    }
    protected virtual void _Init()
    {
        goArrow.SetActive(false);
        goFinger.SetActive(false);

        btnTurn.ForEach(item => {
            Pool.GetComponent<UIEventListener>(item).onClick += _OnTurnClick;
        });
    }

    void OnDestroy()
    {
        _Dispose();
    }

    /// <summary>
    /// Removes the same handler that _Init added to each button, so the listeners stop calling into
    /// this destroyed panel.
    /// </summary>
    protected virtual void _Dispose()
    {
        _parent = null;

        btnTurn.ForEach(item => {
            Pool.GetComponent<UIEventListener>(item).onClick -= _OnTurnClick;
        });
    }

	#region Events
    /// <summary>
    /// Each wrapper uses a fixed index and needs btnTurn to hold at least that many buttons plus
    /// one.
    /// </summary>
    public void OnTurnClick()
    {
        _OnTurnClick(btnTurn[0].gameObject);
    }

    public void OnTurnClick1()
    {
        _OnTurnClick(btnTurn[1].gameObject);
    }

    public void OnTurnClick2()
    {
        _OnTurnClick(btnTurn[2].gameObject);
    }

    public void OnTurnClick3()
    {
        _OnTurnClick(btnTurn[3].gameObject);
    }

    public void OnTurnClick4()
    {
        _OnTurnClick(btnTurn[4].gameObject);
    }
	#endregion

    /// <summary>
    /// The clicked object must be one of btnTurn's buttons, because its list index selects the turn
    /// in _bookChapter.turns. An Elite turn opens only when its related turn is passed; otherwise a
    /// localized hint is shown and nothing else happens.
    /// </summary>
    protected virtual void _OnTurnClick(GameObject go)
    {
        Audio.PlayClickOk();
        var i = btnTurn.FindIndex(item => item.gameObject == go);

        if (_bookChapter.type == DotaType.Elite)
        {
            if (BookManager.instance.IsRelatedTurnPassed(_bookChapter.turns[i]))
            {
                var data = BookManager.instance.GetTurnData(_bookChapter.turns[i]);
                BookManager.instance.currentCopyID = _bookChapter.turns[i].id; 

                if (_parent != null)
                {
                    _parent.OnEnter(data);
                }

                // Clears the finger guide before the level panel notification goes out.
                _CheckShowFingerOnce();

                Facade.Instance.SendNotification("SHOW_BATTLE_LEVEL_PANEL", _bookChapter.turns[i]);
            }
            else
            {
                Hint.Show(OTManager.Get("copy_related_turn_not_passed"));
            }
            
        }
        else
        {
            var data = BookManager.instance.GetTurnData(_bookChapter.turns[i]);
            BookManager.instance.currentCopyID = _bookChapter.turns[i].id;

            if (_parent != null)
            {
                _parent.OnEnter(data);
            }

            _CheckShowFingerOnce();

            Facade.Instance.SendNotification("SHOW_BATTLE_LEVEL_PANEL", _bookChapter.turns[i]);
        }  
    }

    /// <summary>
    /// After a click in FINGER mode, hides the parent's finger, turns off ifShowArrow and clears
    /// isShowArrow on every parent info entry of FINGER type, so the finger guide does not come
    /// back.
    /// </summary>
    private void _CheckShowFingerOnce()
    {
        if (_arrowType == ArrowType.FINGER)
        {
            if (_parent.goFinger != null)
            {
                _parent.goFinger.gameObject.SetActive(false);
            }
            _parent.ifShowArrow = false;
            foreach (var item in _parent.battlePanelInfos)
            {
                if (item.arrowType == ArrowType.FINGER)
                {
                    item.isShowArrow = false;
                }
            }
        }
    }

    /// <summary>
    /// Adds UIButtonScale only when it is missing, so repeated updates do not stack components.
    /// </summary>
    protected void AddButtonScall(GameObject go)
    {
        if (go.GetComponent<UIButtonScale>() == null)
        {
            go.AddComponent<UIButtonScale>();
        }
    }

    public void UpdateBattleChapterPanel(BattleChapterItem.Data data) 
    {
        _parent = data.parent;
        _bookChapter = data.chapter;

        if (data.arrowType != ArrowType.OLD)
        {
            _arrowType = data.arrowType;
            _turnId = data.turnId;
        }
        UpdateBattleChapterPanel(data.parent, data.chapter, data.arrowType, data.turnId);
    }

    /// <summary>
    /// Button i shows turns[i], so the chapter must not have more turns than btnTurn has buttons.
    /// Repeatable turns use the big size; other turns use the small one. When a guide is placed on
    /// several turns, the last _SetArrow call in the loop sets the shared guide's position.
    /// </summary>
    protected virtual void UpdateBattleChapterPanel(BattlePanel battlePanel, BookChapter bookchapter, ArrowType arrowType, int turnId = 0)
    {
        for (int i = 0; i < bookchapter.turns.Count; i++)
        {
            var turndata = BookManager.instance.GetTurnData(bookchapter.turns[i]);
            // For i = 0, Math.Max(0, -1) is 0, so preturndata is the first turn's own data.
            var preturndata = BookManager.instance.GetTurnData(bookchapter.turns[Math.Max(0, i - 1)]);

            // Resets each button to white first, so gray from an earlier update does not carry
            // over.
            UIUtil.SetButtonColor(btnTurn[i], Color.white);

            if (bookchapter.turns[i].turn.canRepeate){
                btnTurn[i].GetComponent<BoxCollider>().size = new Vector3(bigWidth, bigHeight);

                if (!_CanEnterTurn(i))
                {
                    UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                    btnTurn[i].isEnabled = false;
                }
                else 
                {
                    btnTurn[i].isEnabled = true;
                    AddButtonScall(btnTurn[i].gameObject);
                    // The arrow goes on an enterable repeatable turn that has no data yet, meaning
                    // it has not been played.
                    if (arrowType == ArrowType.ARROW && turndata == null)
                    {
                        _SetArrow(btnTurn[i].transform, bigHeight);
                    }
                    else if (turndata != null && i == bookchapter.turns.Count - 1)
                    {
                        // When the last turn already has data, the parent's guide is turned off if
                        // there is no next chapter (nextChapter is 0), if the next chapter is not
                        // found among chapters of the same type, or if the player's level is below
                        // its levelLimit.
                        if (bookchapter.chapter.tpl.nextChapter == 0)
                        {
                            _parent.ifShowArrow = false;
                        }
                        else
                        {
                            var nextchapter = BookManager.instance.chapter.Find(it => it.type == bookchapter.type && it.chapter.tplID == bookchapter.chapter.tpl.nextChapter);

                            if (nextchapter == null || PlayerManager.me.playerLevel < nextchapter.chapter.tpl.levelLimit)
                            {
                                _parent.ifShowArrow = false;    
                            }
                        }
                    }
                }
                // ifActive is true only when this turn has no stars and the previous turn has
                // some. For i = 0 the previous data is the turn itself, so the first turn is never
                // marked active.
                var starnumber = turndata == null ? 0 : turndata.star;
                var ifActive = false;
                if (turndata != null && turndata.star > 0)
                {
                    ifActive = false;
                }
                else if (preturndata != null && preturndata.star > 0)
                {
                    ifActive = true;

                    // An incoming OLD type falls back to the stored _arrowType.
                    if (arrowType == ArrowType.ARROW || (arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
                    {
                        _SetArrow(btnTurn[i].transform,bigHeight);
                    }
                }
                _UpdateTurnContent(btnTurn[i], bookchapter.turns[i].turn.icon, bigWidth, bigHeight, ifActive, starnumber);

                if ((arrowType == ArrowType.FINGER && turnId == bookchapter.turns[i].id) || (arrowType == ArrowType.OLD && _arrowType == ArrowType.FINGER && _turnId == bookchapter.turns[i].id))
                {
                    _SetArrow(btnTurn[i].transform, bigHeight);
                }
            }
            else{
                // The small hit box is scaled: with smallWidth 40 and smallHeight 30, the box is
                // 60 by 75.
                btnTurn[i].GetComponent<BoxCollider>().size = new Vector3(smallWidth*1.5f, smallHeight * 2.5f);

                // Elite non-repeatable turns get an empty sprite, which hides the button in
                // _UpdateTurnContent.
                if (bookchapter.type == DotaType.Elite)
                {
                    btnTurn[i].isEnabled = false;
                    UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                    _UpdateTurnContent(btnTurn[i], string.Empty, smallWidth, smallHeight);
                }
                else if (turndata != null && turndata.star > 0)
                {
                    btnTurn[i].isEnabled = false;
                    UIUtil.SetButtonColor(btnTurn[i], UIUtil.GrayColor);
                    _UpdateTurnContent(btnTurn[i], smallTurnPassedSprite, smallWidth, smallHeight);
                }
                else if (i <= 0 || (preturndata != null && preturndata.star > 0))
                {
                    btnTurn[i].isEnabled = true;
                    AddButtonScall(btnTurn[i].gameObject);
                    UIUtil.SetButtonColor(btnTurn[i], Color.white);
                    _UpdateTurnContent(btnTurn[i], smallTurnNowSprite, smallWidth, smallHeight, true, 0);

                    if (arrowType == ArrowType.ARROW || (arrowType == ArrowType.OLD && _arrowType == ArrowType.ARROW))
                    {
                        _SetArrow(btnTurn[i].transform, smallHeight);
                    }
                }
                else
                {
                    btnTurn[i].isEnabled = false;
                    _UpdateTurnContent(btnTurn[i], smallTurnUnpassedSprite, smallWidth, smallHeight);
                    UIUtil.SetButtonColor(btnTurn[i], Color.white);
                }

                if ((arrowType == ArrowType.FINGER && turnId == bookchapter.turns[i].id) || (arrowType == ArrowType.OLD && _arrowType == ArrowType.FINGER && _turnId == bookchapter.turns[i].id))
                {
                    _SetArrow(btnTurn[i].transform, smallHeight);
                }
            }
        }
    }

    /// <summary>
    /// Works only on the parent's shared guide objects. When the parent's ifShowArrow is off, both
    /// guides are hidden. The stored _arrowType, not the caller's parameter, picks the guide: arrow
    /// for ARROW or OLD, finger otherwise.
    /// </summary>
    protected void _SetArrow(Transform tr, float size)
    {
        if (!_parent.ifShowArrow)
        {
            _parent.goArrow.SetActive(false);
            _parent.goFinger.SetActive(false);
            return;
        }
        
        if (_arrowType == ArrowType.ARROW || _arrowType == ArrowType.OLD)
        {
            _parent.goArrow.SetActive(true);
            _parent.goFinger.SetActive(false);
        }
        else
        {
            _parent.goFinger.SetActive(true);
            _parent.goArrow.SetActive(false);
        }

        if (_arrowType != ArrowType.FINGER)
        {
            // Treats size as small when it equals smallHeight. With tr at (200, 100) and small
            // size 30, the arrow goes to (188, 85) and the finger to (187, 70). With big size 60,
            // the arrow goes to (187, 100) and the finger to (187, 70). If bigHeight equals
            // smallHeight, the small offsets are used.
            if (smallHeight == size)
            {
                _parent.goArrow.transform.localPosition = new Vector3(tr.localPosition.x * 0.94f, tr.localPosition.y - size / 2, tr.localPosition.z);
            }
            else
            {
                _parent.goArrow.transform.localPosition = new Vector3(tr.localPosition.x * 0.935f, tr.localPosition.y, tr.localPosition.z);
            }
        }
        else
        {
            if (smallHeight == size)
            {
                _parent.goFinger.transform.localPosition = new Vector3(tr.localPosition.x * 0.935f, tr.localPosition.y - size, tr.localPosition.z);
            }
            else
            {
                _parent.goFinger.transform.localPosition = new Vector3(tr.localPosition.x * 0.935f, tr.localPosition.y - size / 2, tr.localPosition.z);
            }
        }    
    }

    /// <summary>
    /// When the chapter id is at most the current max chapter id for its type, the first turn is
    /// always enterable, and any later turn needs the previous turn to have data with more than
    /// zero stars.
    /// </summary>
    protected bool _CanEnterTurn(int i)
    {
		if (_bookChapter.id <= BookManager.instance.GetCurrentMaxChapterID(_bookChapter.type) )
		{
			if (i <= 0)
			{
				return true;
			}

			var data = BookManager.instance.GetTurnData(_bookChapter.turns[i - 1]);
			return data != null && data.star > 0;
		}

		return _bookChapter.turns.Equals(i - 1);
    }

    /// <summary>
    /// An empty sprite name hides the button and skips all other updates. Otherwise the same sprite
    /// is set for the normal, hover, pressed and disabled states, so the look does not change with
    /// state. The ChapterTurn component then gets the size, the active flag and the star count.
    /// </summary>
    void _UpdateTurnContent(UIButton btn, string spriteName, int width, int height, bool isArrow = false, int stars = 0)
    {
        if (spriteName == string.Empty)
        {
            btn.gameObject.SetActive(false);
            return;
        }

        btn.gameObject.SetActive(true);
        btn.normalSprite = spriteName;
        btn.hoverSprite = spriteName;
        btn.pressedSprite = spriteName;
        btn.disabledSprite = spriteName;
        Pool.GetComponent<ChapterTurn>(btn.gameObject).UpdateContent(width, height, isArrow, stars);
    }
}
