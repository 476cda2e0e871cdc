/*
 * Shows one equipment slot of a hero in an NGUI forging panel and offers a single action button
 * whose meaning changes with the slot's state. Init(args) stores the hero, slot and two display
 * flags. Init() then picks a template from EquipData by comparing equipment grade with hero grade,
 * fills the labels and lays the description out under the property block. The same pass sets
 * _hasForged and _hasEquipment, which later decide whether a click closes the panel, equips, or
 * opens the real forging panel through PureMVC notifications. _Init hooks the click handlers on
 * the button and Mask, and _Dispose unhooks them.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ForgingPanel : Panel
{
    /// <summary>
    /// Backing field for _layout, filled on first access.
    /// </summary>
    private Layout_ForgingPanel _mLayout;

    /// <summary>
    /// Looks up Layout_ForgingPanel on this GameObject once and caches it. Every view property
    /// below reads through here, so the component must sit on the same object as the panel.
    /// </summary>
    private Layout_ForgingPanel _layout
    {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_ForgingPanel>();
            }
            return _mLayout;
        }
    }

    public UILabel equipmentNameLable
    {
        get { return _layout.equipmentNameLable;}
    }

    public UILabel equipmentPropertiesLable
    {
        get { return _layout.equipmentPropertiesLable;}
    }

    public UILabel equipmentDescLable
    {
        get { return _layout.equipmentDescLable;}
    }

    public UILabel equipmentNeedLevelLable
    {
        get { return _layout.equipmentNeedLevelLable; }
    }

    public UISprite equipmentSprite
    {
        get { return _layout.equipmentSprite;}
    }

    public UISprite icon
    {
        get { return _layout.icon;}
    }

    public UISprite propBackground
    {
        get { return _layout.propBackground; }
    }

    public int descLabelOffset
    {
        get { return _layout.descLabelOffset; }
    }

    public int propLabelOffset
    {
        get { return _layout.propLabelOffset; }
    }

    public Phalanx stars
    {
        get { return _layout.stars; }
    }

    public UISprite backgroundSprite
    {
        get { return _layout.backgroundSprite;}
    }

    public UIButton forgingBtn
    {
        get { return _layout.forgingBtn;}
    }

    public UILabel forgingBtnLabel
    {
        get { return _layout.forgingBtnLabel;}
    }

    /// <summary>
    /// Reports the background sprite's width as the panel width.
    /// </summary>
    public float width {
        get { return backgroundSprite.width;}
    }

    /// <summary>
    /// When true, Init and ParsePropertiesString show the template one step further than the
    /// default choice.
    /// </summary>
    public bool isNext;

    /// <summary>
    /// When true, the button is hidden at the end of Init and the automatic forging request in the
    /// no-equipment branch is skipped.
    /// </summary>
    public bool canNotEquip;

    /// <summary>
    /// Position stored by SetCurrentPosition that MoveBack tweens to.
    /// </summary>
    private Vector3 _OldVector3;
    /// <summary>
    /// These two flags choose the click action in _OnClickConfirmAndForgingBtn, and _hasForged is
    /// checked first.
    /// </summary>
    private bool _hasForged;
    private bool _hasEquipment;

    private int _heroId;
    public int heroId
    {
        get { return _heroId; }
        private set { _heroId = value; }
    }

    private int _equipmentPos;
    public int equipmentPos
    {
        get { return _equipmentPos; }
        private set { _equipmentPos = value; }
    }

    private string _heroLevelNotEnough;
    private string _heroGradeNotEnough;

    /// <summary>
    /// Reset to true by Init(args) and cleared when the equip branch runs. After that, a bare
    /// Init() call takes the else branch even when the grades match.
    /// </summary>
    private bool _ifNeedTransferLabel = true;

    #region function

    #region virtual interface

    /// <summary>
    /// Expects args as [heroId int, slot int, isNext bool, canNotEquip bool]. Fewer elements or
    /// different boxed types make the casts throw.
    /// </summary>
    public void Init(object[] args)
    {
        heroId = (int)args[0];
        equipmentPos = (int)args[1];

        _ifNeedTransferLabel = true;
        
        isNext = (bool)args[2];
        canNotEquip = (bool)args[3];
        Init();
    }

    public void Init()
    {
        // Template choice: with equal grades it is tpl, or nextTpl when isNext is set; with
        // different grades it is nextTpl, or theNextTpl when isNext is set. Example: heroGrade 3,
        // equipGrade 2 and isNext false select nextTpl.
        EquipData equipData = HeroManager.instance.GetEquipData(heroId,equipmentPos);
        EquipTplItem item;

        int heroGrade = HeroManager.instance.GetHeroByPetid(heroId).dynamicData.grade;
        int equipGrade = HeroManager.instance.GetEquipData(_heroId, equipmentPos).dynamicData.grade;
        int heroLevel = HeroManager.instance.GetHeroByPetid(_heroId).dynamicData.level;

        if (equipGrade == heroGrade) {
            if (isNext) {
                item = equipData.nextTpl;
            }
            else {
                item = equipData.tpl;
            }
        }
        else {
            if (isNext) {
                item = equipData.theNextTpl;
            }
            else {
                item = equipData.nextTpl;
            }
        }

        // When the grades differ, the name gets the owned count of this slot's goods in
        // parentheses, e.g. "(2)".
        string equipmentNumberStr = equipGrade == heroGrade ? string.Empty : "(" + ItemManager.instance.GetGoodsNum(ItemManager.instance.GetEquipmentGoodsId(heroId, equipmentPos)) + ")";
        equipmentNameLable.text = item.name + equipmentNumberStr;
        equipmentDescLable.text = item.desc;
        // NGUI colour prefix: one tag when the hero level reaches forginglevel, another otherwise.
        // Example: level 30 against a required 35 takes the second tag.
        string color = heroLevel >= item.forginglevel ? "[00FF00]" : "[FF0000]";
        equipmentNeedLevelLable.text = color + OTManager.Get("forging_need_hero_level", new string[] { item.forginglevel.ToString() });
        icon.spriteName = item.icon.ToString();
        equipmentSprite.spriteName = "bk_zhuangbei_01";
        equipmentSprite.color = ItemManager.instance.GetGradeColor(item.gradeColor);

        // The property text repeats the same template choice inside ParsePropertiesString.
        equipmentPropertiesLable.text = ParsePropertiesString(_heroId, _equipmentPos);

        // The background grows with the property label, then the description is placed below it at
        // bg.y − bg.height − descLabelOffset. Example: y −40, height 120 and offset 10 put it at
        // −170.
        propBackground.height = equipmentPropertiesLable.height + propLabelOffset;
        equipmentDescLable.transform.localPosition = new Vector3(equipmentDescLable.transform.localPosition.x, propBackground.transform.localPosition.y -
            propBackground.height - descLabelOffset, equipmentDescLable.transform.localPosition.z);

        // Confirm mode: stars show only when the equipment has enchanting experience, and the
        // button is labelled as a confirmation.
        if (heroGrade == equipGrade && _ifNeedTransferLabel) {
            _hasForged = true;
            if (equipData.dynamicData.enchantExp > 0)
            {
                int currentEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(equipData.dynamicData.enchantExp, item.gradeColor);
                stars.gameObject.SetActive(true);
                stars.Reset(currentEnchantingLevel, 1, currentEnchantingLevel);
            }
            else
            {
                stars.gameObject.SetActive(false);
            }

            forgingBtnLabel.text = OTManager.Get("forging_confirm");
        }
        else {
            // The hero owns this equipment, so the button switches to equip mode.
            // _ifNeedTransferLabel is cleared so later bare Init calls stay in this else branch.
            if (ItemManager.instance.IfHasEquipment(heroId, equipmentPos))
            {
                forgingBtnLabel.text = OTManager.Get("forging_equip");
                forgingBtn.gameObject.SetActive(true);
                _hasEquipment = true;
                _hasForged = false;
                _ifNeedTransferLabel = false;
            }
            else
            {
                // Formula mode: nothing to equip, so a click would close the panel. Unless
                // canNotEquip is set, the real forging panel is requested immediately.
                forgingBtnLabel.text = OTManager.Get("forging_formula");
                forgingBtn.gameObject.SetActive(false);
                _hasForged = true;
                _hasEquipment = false;
                if (canNotEquip == false)
                {
                    _OnClickForgingBtn(forgingBtn.gameObject);
                }
            }
        }
        // This final visibility overrides the SetActive calls above. For example, the formula
        // branch hides the button, but it shows again here when canNotEquip is false.
        if (canNotEquip == true)
        {
            forgingBtn.gameObject.SetActive(false);
        }
        else
        {
            forgingBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rewinds any TweenPosition and enables it, so that the next time the panel is shown the tween
    /// plays from its start.
    /// </summary>
    private void OnDisable()
    {
        base.OnDisable();
        TweenPosition t = transform.GetComponent<TweenPosition>();
        if (null != t) {
            t.ResetToBeginning();
            t.enabled = true;
        }
    }

    /// <summary>
    /// Tweens the panel to local position v over d seconds.
    /// </summary>
    public void Move(float d, Vector3 v)
    {
        TweenPosition.Begin(gameObject, d, v);
    }

    public void MoveBack()
    {
        // Returns in 0.2 seconds to the position captured by SetCurrentPosition.
        TweenPosition.Begin(gameObject, 0.2f, _OldVector3);
    }

    #endregion

    /// <summary>
    /// Caches the two hint texts used by _OnClickEquip and registers the click handlers, which
    /// _Dispose must remove.
    /// </summary>
    protected override void _Init()
    {
        base._Init();

        _heroLevelNotEnough = OTManager.Get("forging_hero_level_not_enough");
        _heroGradeNotEnough = OTManager.Get("forging_hero_grade_not_enough");

        _RegisterButtonEvents();
    }

    protected override void _Dispose()
    {
        _RemoveButtonEvents();
    }

    /// <summary>
    /// Closing only plays a sound and sends a notification; hiding the panel is left to whoever
    /// handles STRENGTHEN_HIDE_FORGING_PANEL.
    /// </summary>
    private void _OnClickCloseBtn(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("STRENGTHEN_HIDE_FORGING_PANEL");
    }

    /// <summary>
    /// Gives outside code the same path as a button click.
    /// </summary>
    public void OnClickConfirmAndForgingBtn()
    {
        _OnClickConfirmAndForgingBtn(forgingBtn.gameObject);
    }

    /// <summary>
    /// The order matters: a forged state closes even if equipment is owned, and equip takes
    /// priority over forging.
    /// </summary>
    private void _OnClickConfirmAndForgingBtn(GameObject go) {
        if (_hasForged)
        {
            _OnClickCloseBtn(go);
        }
        else if (_hasEquipment) {
            _OnClickEquip(go);
        }
        else {
            _OnClickForgingBtn(go);
        }
    }

    private void _OnClickEquip(GameObject go)
    {
        // Checks level first, then grade, and shows the matching hint and stops at the first
        // failure.
        if (!ItemManager.instance.IsForgingLevelEnough(heroId, equipmentPos))
        {
            Log.Debug("request equip!!!");
            Hint.Show(_heroLevelNotEnough);
            return;
        }

        if (!ItemManager.instance.IsForgingGradeEnough(heroId, equipmentPos))
        {
            Hint.Show(_heroGradeNotEnough);
            return;
        }

        // Records the slot on ItemManager before the equip notification. The slot is cast to byte,
        // which keeps only its low 8 bits in an unchecked context.
        ItemManager.instance.curEquipPos = equipmentPos;
        Facade.Instance.SendNotification("STRENGTHEN_EQUIP", new object[] { heroId, (byte)equipmentPos});
    }

    /// <summary>
    /// Plays the confirm sound and requests the real forging panel for this hero and slot.
    /// </summary>
    private void _OnClickForgingBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL_REAL", new object[] { heroId , equipmentPos});
    }

    /// <summary>
    /// Builds one line per non-zero stat of the chosen template. A newline is prepended only when
    /// str already has content, so there is no leading break. The result is empty when every stat
    /// is zero.
    /// </summary>
    private string ParsePropertiesString(int heroId, int pos) {
        EquipTplItem item;

        EquipData equipData = HeroManager.instance.GetEquipData(heroId, pos);
        int heroGrade = HeroManager.instance.GetHeroByPetid(heroId).dynamicData.grade;
        int equipGrade = HeroManager.instance.GetEquipData(heroId, equipmentPos).dynamicData.grade;

        if (equipGrade == heroGrade)
        {
            if (isNext)
            {
                item = equipData.nextTpl;
            }
            else
            {
                item = equipData.tpl;
            }
        }
        else
        {
            if (isNext)
            {
                item = equipData.theNextTpl;
            }
            else
            {
                item = equipData.nextTpl;
            }
        }

        // The enchanting level from the slot's experience and the template's gradeColor drives the
        // bonus part of each line; zero or less adds no bonus.
        int curEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(HeroManager.instance.GetEquipData(heroId, equipmentPos).dynamicData.enchantExp, item.gradeColor);
        string str = string.Empty;

        if (item.strength != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_strength") + _SetNumberColor(item.strength) + _GetExtraString(item.strength, curEnchantingLevel);
        }

        if (item.intelligence != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_intelligence") + _SetNumberColor(item.intelligence) + _GetExtraString(item.intelligence, curEnchantingLevel);
        }

        if (item.agility != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_agility") + _SetNumberColor(item.agility) + _GetExtraString(item.agility, curEnchantingLevel);
        }

        if (item.maxhealth != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_maxhealth") + _SetNumberColor(item.maxhealth) + _GetExtraString(item.maxhealth, curEnchantingLevel);
        }

        if (item.maxenergy != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_maxengenergy") + _SetNumberColor(item.maxenergy) + _GetExtraString(item.maxenergy, curEnchantingLevel);
        }

        if (item.attack != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_attack") + _SetNumberColor(item.attack) + _GetExtraString(item.attack, curEnchantingLevel);
        }

        if (item.magic != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic") + _SetNumberColor(item.magic) + _GetExtraString(item.magic, curEnchantingLevel);
        }

        if (item.defense != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_defense") + _SetNumberColor(item.defense) + _GetExtraString(item.defense, curEnchantingLevel);
        }

        if (item.antimagic != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_anti_magic") + _SetNumberColor(item.antimagic) + _GetExtraString(item.antimagic, curEnchantingLevel);
        }

        if (item.phycrit != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_phy_crit") + _SetNumberColor(item.phycrit) + _GetExtraString(item.phycrit, curEnchantingLevel);
        }

        if (item.magiccrit != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic_crit") + _SetNumberColor(item.magiccrit) + _GetExtraString(item.magiccrit, curEnchantingLevel);
        }

        if (item.hpspeed != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_hpspeed") + _SetNumberColor(item.hpspeed) + _GetExtraString(item.hpspeed, curEnchantingLevel);
        }

        if (item.mpspeed != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_mpspeed") + _SetNumberColor(item.mpspeed) + _GetExtraString(item.mpspeed, curEnchantingLevel);
        }

        if (item.phypen != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_phy_pen") + _SetNumberColor(item.phypen) + _GetExtraString(item.phypen, curEnchantingLevel);
        }

        if (item.magicpen != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_magic_pen") + _SetNumberColor(item.magicpen) + _GetExtraString(item.magicpen, curEnchantingLevel);
        }

        if (item.vampire != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_vampire") + _SetNumberColor(item.vampire) + _GetExtraString(item.vampire, curEnchantingLevel);
        }

        // Cure and energy cost reduction carry a "%" suffix on both the base value and the bonus.
        if (item.cure != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_cure") + _SetNumberColor(item.cure, "%") + _GetExtraString(item.cure, curEnchantingLevel, "%");
        }

        if (item.dodge != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_dodge") + _SetNumberColor(item.dodge) + _GetExtraString(item.dodge, curEnchantingLevel);
        }

        if (item.energycostdec != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_energy_cost_dec") + _SetNumberColor(item.energycostdec, "%") + _GetExtraString(item.energycostdec, curEnchantingLevel, "%");
        }

        if (item.attackdistance != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_attack_distance") + _SetNumberColor(item.attackdistance) + _GetExtraString(item.attackdistance, curEnchantingLevel);
        }

        if (item.attackspeed != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_attack_speed") + _SetNumberColor(item.attackspeed) + _GetExtraString(item.attackspeed, curEnchantingLevel);
        }

        if (item.movespeed != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_move_speed") + _SetNumberColor(item.movespeed) + _GetExtraString(item.movespeed, curEnchantingLevel);
        }

        // The last four stats show only their base value, without an enchanting bonus.
        if (item.equipHitrate != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_hit_rate") + _SetNumberColor(item.equipHitrate);
        }

        if (item.silenceDefend != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_silence_defence") + _SetNumberColor(item.silenceDefend);
        }

        if (item.addSkillLevel != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_skill_level") + _SetNumberColor(item.addSkillLevel);
        }

        if (item.desTimer != 0) {
            str += (str == string.Empty ? string.Empty : "\n") + OTManager.Get("Hero_stun_time") + _SetNumberColor(item.desTimer);
        }

        return str;
    }

    /// <summary>
    /// Wraps "+value" in an NGUI colour tag closed by "[-]". Example: 15 with "%" gives
    /// "[d0c6b8]+15%[-]".
    /// </summary>
    private string _SetNumberColor(int property, string extra = "")
    {
        string ret = "[" + "d0c6b8" + "]+" + property + extra + "[-]";
        return ret;
    }

    /// <summary>
    /// Returns nothing when the enchanting level is zero or negative. Otherwise it shows a bonus
    /// from GetNearestInt(value×100, level×0.2). Example: a value of 15 at level 2 passes 1500 and
    /// 0.4.
    /// </summary>
    private string _GetExtraString(int originalValue, int enchantingLevel, string extra = "")
    {

        if (enchantingLevel <= 0)
        {
            return string.Empty;
        }

        string ret = "[" + "00FF00" + "]+" + EnchantingManager.instance.GetNearestInt(originalValue * 100, enchantingLevel * 0.2f) + extra + "[-]";
        return ret;
    }

    /// <summary>
    /// Captures the current local position as the target for MoveBack.
    /// </summary>
    private void SetCurrentPosition()
    {
        _OldVector3 = transform.localPosition;
    }

    #region events

    /// <summary>
    /// Subscribes through the UIEventListener that Pool provides for each object. A click on Mask
    /// closes the panel like the close path.
    /// </summary>
    private void _RegisterButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(forgingBtn).onClick += _OnClickConfirmAndForgingBtn;

        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickCloseBtn;
    }

    /// <summary>
    /// Unsubscribes the same delegates, so each click does not keep reaching a disposed panel.
    /// </summary>
    private void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(forgingBtn).onClick -= _OnClickConfirmAndForgingBtn;

        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickCloseBtn;
    }

    #endregion

    #endregion
}
