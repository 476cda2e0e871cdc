/*
 * Runs the forging panel around forgingEquipmentList, a chain of goods entities whose last entry
 * is the item being forged and whose earlier entries need it. Push appends an entry and Pop
 * truncates after an index. Both redraw through UpdateContent: the chain slots, the current item,
 * the material slots or dungeon list, and the cost. The forge button either forges the last entry
 * or, when a material is missing, pushes that material and raises _nowForgingStep above -1; while
 * it stays above -1, each Push and Pop repeats that decision. _isWaitingForResult blocks new
 * attempts until ItemManager reports success or failure.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Basic;
using Basic.Net;
using Basic.Managers;

using PureMVC.Interfaces;

public class ForgingPanelReal : Panel
{
    private Layout_ForgingPanelReal _mLayout;
    private Layout_ForgingPanelReal _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = GetComponent<Layout_ForgingPanelReal>();
            }

            return this._mLayout;
        }
    }
    public UISprite backgroundSprite { get { return _layout.backgroundSprite; } }
    public UIButton forgingBtn { get { return _layout.forgingBtn; } }
    public UILabel forgingBtnLabel { get { return _layout.forgingBtnLabel; } }
    public UILabel forgingEquipmentName { get { return _layout.forgingEquipmentName; } }
    public UILabel costLabel { get { return _layout.costLabel; } }
    public UIButton closeBtn { get { return _layout.closeBtn; } }
    public GameObject[] lines { get { return _layout.lines; } }
    public int materialsSpace { get { return _layout.materialsSpace; } }
    public UISprite nowForgingItemSprite { get { return _layout.nowForgingItemSprite; } }
    public PhalanxBox forgingChain { get { return _layout.forgingChain; } }
    public GameObject goDropSection { get { return _layout.goDropSection; } }
    public GameObject goForgingSection { get { return _layout.goForgingSection; } }
    public Phalanx dungepnPhalanx { get { return _layout.dungepnPhalanx; } }
    public UIScrollView dungeonScrollView { get { return _layout.dungeonScrollView; } }
    public UILabel show { get { return _layout.show; } }

    /// <summary>
    /// Static, so all panel instances share one event; _Init raises it on each initialisation when
    /// it has subscribers.
    /// </summary>
    public delegate void StopFxHandler();
    public static event StopFxHandler StopFxEvent;

    public EquipmentItemSlot _nowForgingItemSlot;
    public EquipmentItemSlot nowForgingItemSlot
    {
        get
        {
            if (_nowForgingItemSlot == null)
            {
                // Resolved from the layout's slot object on first access and cached in this public
                // field.
                _nowForgingItemSlot = Pool.GetComponent<EquipmentItemSlot>(_layout.nowForgingItemSlot);
            }
            return _nowForgingItemSlot;
        }
    }

    public Phalanx materialItemsPhalanx { get { return _layout.materialItemsPhalanx; } }
    public string lackColor { get { return _layout.lackColor; } }
    public float animationDuration { get { return _layout.animationDuration; } }

    /// <summary>
    /// Material count of the current item, kept so that _Dispose can hide the line object chosen
    /// for it.
    /// </summary>
    private int _kindsOfMaterials;

    private string _heroLevelNotEnough;
    private string _heroGradeNotEnough;
    private string _materialNotEnough;

    private List<GoodsEntity> _forgingEquipmentList = new List<GoodsEntity>();
    public List<GoodsEntity> forgingEquipmentList 
    {
        get
        {
            return _forgingEquipmentList;
        }
        private set
        {
            _forgingEquipmentList = value;
        }
    }

    public float width
    {
        get
        {
            return backgroundSprite.width;
        }
    }

    /// <summary>
    /// Maps a hero template id and equipment position to its goods id before pushing.
    /// </summary>
    public void Push(int tplId, int pos)
    {
        Push(ItemManager.instance.GetEquipmentGoodsId(tplId, pos));
    }

    public void Push(int goodsId)
    {
        forgingEquipmentList.Add(ItemManager.instance.GetGoodsEntity(goodsId));
        UpdateContent();

        // Only an auto-forge run started from the forge button continues here; a plain push just
        // shows the item. Each step either pushes the next missing material one level deeper or
        // sends the forge request and waits. A failed check calls ReturnLast(false).
        if (_nowForgingStep > -1)
        {
            if (_CheckBeforeForging())
            {
                int needMaterial = ItemManager.instance.GetOneNotEnoughMaterials(forgingEquipmentList[forgingEquipmentList.Count - 1]);
                if (needMaterial != 0)
                {
                    _nowForgingStep++;
                    Push(needMaterial);
                }
                else
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_FORGE", forgingEquipmentList[forgingEquipmentList.Count - 1].id);
                    _isWaitingForResult = true;
                }
            }
            else
            {
                ReturnLast(false);
            }
        }
    }

    public void Pop(int index)
    {
        if (forgingEquipmentList.Count > 1)
        {
            // Keeps entries 0..index: with 5 entries and index 1, entries 2 to 4 are removed.
            forgingEquipmentList.RemoveRange(index + 1, forgingEquipmentList.Count - index - 1);
            UpdateContent();

            // In an auto-forge run the step count drops with the pop, and the new last entry then
            // gets its next missing material pushed or is forged. When the count reaches -1 this
            // pass still runs and forges the starting item, and later pops no longer continue.
            if (_nowForgingStep > -1)
            {
                _nowForgingStep--;

                if (_CheckBeforeForging())
                {
                    int needMaterial = ItemManager.instance.GetOneNotEnoughMaterials(forgingEquipmentList[forgingEquipmentList.Count - 1]);
                    if (needMaterial != 0)
                    {
                        _nowForgingStep++;
                        Push(needMaterial);
                    }
                    else
                    {
                        PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_FORGE", forgingEquipmentList[forgingEquipmentList.Count - 1].id);
                        _isWaitingForResult = true;
                    }
                }
            }
        }
    }

    public void Move(float d, Vector3 v)
    {
        TweenPosition.Begin(gameObject, d, v);
    }

    protected override void _Init()
    {
        base._Init();

        // -1 means no auto-forge run is active.
        _nowForgingStep = -1;

        _heroLevelNotEnough = OTManager.Get("forging_hero_level_not_enough");
        _heroGradeNotEnough = OTManager.Get("forging_hero_grade_not_enough");
        _materialNotEnough = OTManager.Get("forging_material_not_enough");

        // Listeners added here are removed in _Dispose with the same handlers.
        EventManager.instance.AddEventListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _UpdateCost);
        EventManager.instance.AddEventListener<Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", _OnForgingComplete);
        EventManager.instance.AddEventListener<Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_FAILED", _OnForgingFailed);

        if (StopFxEvent != null)
        {
            StopFxEvent();
        }

        _RegisterButtonEvents();
    }

    /// <summary>
    /// Rewinds this panel's position tween and re-enables it, so it runs from its start position
    /// when the panel shows again.
    /// </summary>
    void OnDisable()
    {
        base.OnDisable();

        TweenPosition go_tp = transform.GetComponent<TweenPosition>();
        if (null != go_tp)
        {
            go_tp.ResetToBeginning();
            go_tp.enabled = true;
        }
    }

    protected override void _Dispose()
    {
        EventManager.instance.RemoveEventListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _UpdateCost);
        EventManager.instance.RemoveEventListener<Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS", _OnForgingComplete);
        EventManager.instance.RemoveEventListener<Action>(ItemManager.instance, "STRENGTHEN_EQUIPMENT_FORGING_FAILED", _OnForgingFailed);

        _RemoveButtonEvents();

        // Hides the line object picked for the last material count. The chain list and wait flag
        // are reset so that a reopened panel starts empty; _Init resets the step count.
        if (_kindsOfMaterials > 0)
        {
            lines[_kindsOfMaterials - 1].SetActive(false);
        }

        _forgingEquipmentList = new List<GoodsEntity>();

        _isWaitingForResult = false;

        base._Dispose();
    }

    private bool _isWaitingForResult = false;
    /// <summary>
    /// On success every material slot plays its fly animation, and afterAnimation then returns to
    /// the previous chain entry.
    /// </summary>
    private void _OnForgingComplete()
    {
        foreach (GameObject go in materialItemsPhalanx.items)
        {
            go.GetComponent<StrengthenMaterialSlot>().Move(animationDuration);
        }

        StartCoroutine("afterAnimation");
    }

    IEnumerator afterAnimation()
    {
        // Waiting the same animationDuration given to Move keeps the wait flag set and the chain
        // unchanged until the material animations end. The forged item is then popped and, in an
        // auto-forge run, Pop goes on with the next item.
        yield return new WaitForSeconds(animationDuration);
        _isWaitingForResult = false;
        ReturnLast(false);
    }

    private void _OnForgingFailed()
    {
        // Failure only clears the wait flag; the chain stays as it is.
        _isWaitingForResult = false;
    }

    private void _OnClickCloseBtn(GameObject go)
    {
        Audio.PlayClickClose();

        PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_HIDE_FORGING_PANEL_REAL");
    }

    public void OnClickforegingBtn()
    {
        _OnClickForgingBtn(forgingBtn.gameObject);
    }

    public void ReturnLast(bool ifClose = true)
    {
        // With two or more entries, drops the last one through Pop. With only the starting item
        // left, it closes the panel if ifClose is set and otherwise does nothing.
        if (forgingEquipmentList.Count > 1)
        {
            Pop(forgingEquipmentList.Count - 2);
        }
        else
        {
            if (ifClose)
            {
                _OnClickCloseBtn(null);
            }
        }
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: an open forge request, an empty chain, an
    /// item that can't be forged (which also steps back and may close the panel), too little gold
    /// (which offers the coin exchange panel), then too few materials (which shows a hint).
    /// </summary>
    private bool _CheckBeforeForging()
    {
        if (_isWaitingForResult)
        {
            return false;
        }

        if (forgingEquipmentList.Count <= 0)
        {
            return false;
        }

        if (!ItemManager.instance.IsForgingAble(nowForgingItemSlot.observedItem))
        {
            ReturnLast();
            return false;
        }

        if (!ItemManager.instance.IsForgingCostEnough(forgingEquipmentList[forgingEquipmentList.Count - 1]))
        {
            GameObject alertGO = Pool.GetUI("GUI_Alert");
            Alert alert = Pool.GetComponent<Alert>(alertGO);
            alert.SetAlertInfo(
                OTManager.Get("gold_not_enough"),
                delegate()
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_DIAMOND_EXCHANGE_COIN_PANEL");
                },
                null
            );

            return false;
        }

        if (!ItemManager.instance.IsForgingMaterialsEnough(forgingEquipmentList[forgingEquipmentList.Count - 1], ItemManager.instance.GetGoodsIdAndNumDict(), 1))
        {
            Hint.Show(_materialNotEnough);
            return false;
        }


        return true;
    }

    private void _OnClickForgingBtn(GameObject go)
    {
        if (_CheckBeforeForging())
        {
            // A nonzero result is the goods id of a missing material; pushing it starts or extends
            // an auto-forge run instead of forging the current item.
            int needMaterial = ItemManager.instance.GetOneNotEnoughMaterials(forgingEquipmentList[forgingEquipmentList.Count - 1]);
            if (needMaterial != 0)
            {
                _nowForgingStep++;
                Push(needMaterial);
            }
            else
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_FORGE", forgingEquipmentList[forgingEquipmentList.Count - 1].id);
                _isWaitingForResult = true;
            }
        }
    }

    private void _RegisterButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(forgingBtn).onClick += _OnClickForgingBtn;
    }

    private void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(forgingBtn).onClick -= _OnClickForgingBtn;
    }

    private void _UpdateNowForgingItem()
    {
        int totalNum = forgingEquipmentList.Count;
        if (totalNum > 0)
        {
            // The error is logged, but the call below still runs.
            if (nowForgingItemSlot == null)
            {
                Log.Error("nowForgingItemSlot have not set value.");
            }
            nowForgingItemSlot.Replace(forgingEquipmentList[forgingEquipmentList.Count - 1]);
            forgingEquipmentName.text = forgingEquipmentList[forgingEquipmentList.Count - 1].goods_name;
        }
    }

    private void _HideAllLines()
    {
        foreach (GameObject go in lines)
        {
            go.SetActive(false);
        };
    }

    private void _UpdateContent()
    {
        // Items that can't be forged show their dungeon list and turn the button into a return
        // button; forgeable items show their materials instead.
        if (!ItemManager.instance.IsForgingAble(nowForgingItemSlot.observedItem))
        {
            goForgingSection.SetActive(false);
            goDropSection.SetActive(true);

            dungeonScrollView.ResetPosition();
            _UpdateDropContent();

            forgingBtnLabel.text = OTManager.Get("forging_return");
        }
        else
        {
            _UpdateMaterials();

            goDropSection.SetActive(false);
            goForgingSection.SetActive(true);

            // The label reads auto forge when the material checks would make the button push a
            // missing material rather than forge.
            if (_CanAutoForging())
            {
                forgingBtnLabel.text = OTManager.Get("forging_auto_forge");
            }
            else
            {
                forgingBtnLabel.text = OTManager.Get("forging_forge");
            }
        }
    }

    private bool _CanAutoForging()
    {
        // True only when IsForgingMaterialsEnough accepts the last entry while
        // GetOneNotEnoughMaterials still names a missing material.
        if (!ItemManager.instance.IsForgingMaterialsEnough(forgingEquipmentList[forgingEquipmentList.Count - 1], ItemManager.instance.GetGoodsIdAndNumDict(), 1))
        {
            return false;
        }

        if (ItemManager.instance.GetOneNotEnoughMaterials(forgingEquipmentList[forgingEquipmentList.Count - 1]) == 0)
        {
            return false;
        }

        return true;
    }

    private void _UpdateDropContent()
    {
        show.gameObject.SetActive(false);

        int[] dungeonArr = ItemManager.instance.GetGoodsEntity(nowForgingItemSlot.observedItem.id).dungeon;

        // Places one GoodsFromItem per dungeon id, in array order; with no dungeons the show label
        // appears instead.
        if (dungeonArr.Length > 0)
        {
            dungepnPhalanx.gameObject.SetActive(true);
            show.gameObject.SetActive(false);

            dungepnPhalanx.Reset(dungeonArr.Length, 1, dungeonArr.Length);

            for (int i = 0; i < dungepnPhalanx.items.Count; i++)
            {
                Pool.GetComponent<GoodsFromItem>(dungepnPhalanx.items[i]).UpdateItem(dungeonArr[i]);
            }
        }
        else
        {
            dungepnPhalanx.gameObject.SetActive(false);
            show.gameObject.SetActive(true);
        }
    }

    private void _UpdateMaterials()
    {
        _HideAllLines();
        GoodsEntity ge = nowForgingItemSlot.observedItem;
        if (ge != null)
        {
            GoodsSpec[] forgingMaterial = ge.forgingMaterials;
            _kindsOfMaterials = forgingMaterial.Length;

            if (_kindsOfMaterials > 0)
            {
                lines[_kindsOfMaterials - 1].SetActive(true);
                // Material slots are centred under the current item. With the slot at x 0, sprite
                // width 80, materialsSpace 100 and 3 materials, the centre is 40 and the left edge
                // is -110, so the slots sit at -110, -10 and 90 and keep the template's y and z.
                float slotGoCenterX = nowForgingItemSlot.transform.localPosition.x + nowForgingItemSprite.width / 2;
                float totalWidthOfMaterialSlot = materialsSpace * _kindsOfMaterials;
                float halfTotalWidthOfMaterialSlot = totalWidthOfMaterialSlot / 2;
                float leftPadding = slotGoCenterX - halfTotalWidthOfMaterialSlot;

                materialItemsPhalanx.Reset(1, _kindsOfMaterials, _kindsOfMaterials);
                float translation = 0f;
                for (int i = 0; i < materialItemsPhalanx.items.Count; i++)
                {
                    StrengthenMaterialSlot t_slot = Pool.GetComponent<StrengthenMaterialSlot>(materialItemsPhalanx.items[i]);
                    t_slot.gameObject.transform.localPosition = new Vector3()
                    {
                        x = leftPadding + translation,
                        y = materialItemsPhalanx.template.transform.localPosition.y,
                        z = materialItemsPhalanx.template.transform.localPosition.z
                    };
                    translation += materialsSpace;

                    ItemGoods tmpItemGoods = ItemManager.instance.GetGoods(forgingMaterial[i].goodsId);
                    // Owned materials show the held stack; unowned ones are shown from their goods
                    // id.
                    if (tmpItemGoods != null)
                    {
                        t_slot.Replace(ItemManager.instance.GetGoods(forgingMaterial[i].goodsId), forgingMaterial[i].num);
                    }
                    else
                    {
                        t_slot.Replace(forgingMaterial[i].goodsId, forgingMaterial[i].num);
                    }
                }
            }
        }
    }

    private void _UpdateCost()
    {
        if (forgingEquipmentList.Count <= 0)
        {
            costLabel.text = string.Empty;
            return;
        }

        int cost = ItemManager.instance.GetForgingCost(forgingEquipmentList[forgingEquipmentList.Count - 1]);
        // Cost is tinted with lackColor only when it exceeds the player's coins: cost 500 with 300
        // coins shows lackColor + "500".
        string color = cost <= PlayerManager.me.playerCoin ? string.Empty : lackColor;
        costLabel.text = color + cost;
    }

    private void _UpdateForgingChain()
    {
        // Only the last four entries are shown: with 6 entries, slots 0 to 3 show list indices 2
        // to 5, and each slot gets its list index for clicks. Expects at least one entry, since
        // the last slot is looked up.
        forgingChain.Reset(1, Math.Min(4, forgingEquipmentList.Count), Math.Min(4, forgingEquipmentList.Count));

        int hi = Math.Max(0, forgingEquipmentList.Count - 4);
        int li = 0;
        while (hi < forgingEquipmentList.Count)
        {
            GoodsEntity t_ge = forgingEquipmentList[hi];
            ForgingChainSlot t_fcs = Pool.GetComponent<ForgingChainSlot>(forgingChain.items[li]);
            t_fcs.UpdateContent(hi, t_ge);

            hi++;
            li++;
        }

        if (forgingEquipmentList.Count >= 2)
        {
            Pool.GetComponent<ForgingChainSlot>(forgingChain.items[forgingChain.items.Count - 2]).CancelSelecting();
        }

        Pool.GetComponent<ForgingChainSlot>(forgingChain.items[forgingChain.items.Count - 1]).MakeSelected();
    }

    private int _nowForgingStep = -1;

    public void UpdateContent()
    {
        // The chain and the current item go first, because _UpdateContent reads nowForgingItemSlot
        // after _UpdateNowForgingItem has given it the last entry.
        _UpdateForgingChain();
        _UpdateNowForgingItem();
        _UpdateContent();
        _UpdateCost();
    }

    public GameObject GetTotuiralTurn()
    {
        // Returns the list item for the first dungeon the player can enter. That needs the
        // previous chapter and turn passed and a level at least the chapter's limit, plus the
        // related normal chapter for elite turns; the result is null when none qualifies. Walks
        // the list items by index and reads the dungeon id at the same index.
        List<int> dungeonArr = new List<int>(ItemManager.instance.GetGoodsEntity(this.nowForgingItemSlot.observedItem.id).dungeon);
        for (int i = 0; i < dungepnPhalanx.items.Count; i++)
        {
            Config.BookTurn turn = BookManager.instance.GetBookTurn(dungeonArr[i]);
            if (turn.type == DotaType.Elite)
            {
                if (BookManager.instance.IsPreChapterPassed(turn.chapter) && BookManager.instance.IsPreTurnPassed(turn) && BookManager.instance.IsRelatedNormalChapterPassed(turn.chapter) && PlayerManager.me.playerLevel >= turn.chapter.chapter.levelLimit)
                {
                    return dungepnPhalanx.items[i];
                }
            }
            else
            {
                if (BookManager.instance.IsPreChapterPassed(turn.chapter) && BookManager.instance.IsPreTurnPassed(turn) && PlayerManager.me.playerLevel >= turn.chapter.chapter.levelLimit)
                {
                    return dungepnPhalanx.items[i];
                }
            }
        }

        return null;
    }

}
