/*
 * One selectable hero cell in the combat formation list. A click runs checks against the shared
 * FormationProxy and, when they pass, joins or leaves the team being edited. _UpdateContent
 * redraws the name, cost, portrait, HP/MP bars and collider for the proxy's formation type, then
 * calls _UpdateState to set the portrait tint, team badge and check mark. The proxy is fetched
 * from the facade on every access, and the layout component is looked up once and cached.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

[RequireComponent(typeof(HeroPhoto))]
public class FormationItem : MonoBehaviour, IAsynPhalanxItem<HeroData> {
    /// <summary>
    /// Heroes below this level are refused in treasure and mine formations.
    /// </summary>
    public const int TREASURE_HERO_LEVEL_LIMIT = 35;
    private Layout_FormationItem _mLayout;
    private UILabel _txtTeamNum;
    private UILabel _txtPlayerName;
    private UILabel _txtExployCost;
    private UISprite _imgBg;
    private HeroData _data;
    private Layout_FormationItem _layout {
        get {
            if (this._mLayout == null) {
                this._mLayout = base.GetComponent<Layout_FormationItem>();
            }
            return this._mLayout;
        }
    }
    public Color darkColor { get { return this._layout.darkColor; } }
    public UISprite imgHP { get { return this._layout.imgHP; } }
    public UISprite imgMP { get { return this._layout.imgMP; } }
    public UILabel txtDead { get { return this._layout.txtDead; } }
    public GameObject barState { get { return this._layout.barState; } }
    public UISprite imgChcker { get { return this._layout.imgChcker; } }
    public UISprite imgTeamNum { get { return this._layout.imgTeamNum; } }
    public UILabel txtBusy { get { return this._layout.txtBusy; } }
    /// <summary>
    /// Assigning any non-null value redraws the cell, even when it is the same hero; assigning null
    /// clears the field without redrawing.
    /// </summary>
    public HeroData data {
        get {
            return this._data;
        }
        set {
            if (value != this._data) {
                this._data = value;
            }
            if (this._data != null) {
                _UpdateContent(this._data);
            }
        } 
    }
    public FormationProxy proxy {
        get {
            return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy;
        }
    }

    /// <summary>
    /// Child lookups run once here; the click handler attached here is detached in OnDestroy.
    /// </summary>
    void Awake() {
        if (null == this._txtTeamNum) {
            this._txtTeamNum = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtTeamNum", true);
        }
        Pool.GetComponent<UIEventListener>(base.gameObject).onClick += this._OnClickFormationItem;
        this._txtPlayerName = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtPlayerName");
        this._txtExployCost = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtExployCost");
        this._imgBg = UIUtil.GetChildByName<UISprite>(base.gameObject, "BG");
    }

    /// <summary>
    /// Lets code trigger a click, then redraws because the click may have changed team membership.
    /// </summary>
    public void OnClickFormationItem() {
        this._OnClickFormationItem(base.gameObject);
        if (this._data != null) {
            _UpdateContent(this._data);
        }
    }

    void _OnClickFormationItem(GameObject go) {
        Audio.PlayClickOk();
        // In treasure mode, a hero listed in AllMineHero is refused while isMine is set; when
        // isMine is not set, it is allowed only if oldMineHeros contains it.
        if (proxy.type == CombatFormationPanel.FT_TREASURE) {
            if (_data.dynamicData.level < TREASURE_HERO_LEVEL_LIMIT) {
                Hint.Show(OTManager.Get("treasure_not_level_enough"));
                return;
            }

            if (TreasureManager.Instance.AllMineHero.ContainsKey(data.tplID)) {
                if (TreasureManager.Instance.isMine) {
                    Hint.Show(OTManager.Get("treasure_hero_busy"));
                    return;
                }
                else if (!TreasureManager.Instance.oldMineHeros.Exists((int h) => { return h == data.tplID; })) {
                    Hint.Show(OTManager.Get("treasure_hero_busy"));
                    return;
                }
            }
        }
        // Mine mode applies only the level check.
        if (proxy.type == CombatFormationPanel.FT_MINE && _data.dynamicData.level < TREASURE_HERO_LEVEL_LIMIT) {
            Hint.Show(OTManager.Get("treasure_not_level_enough"));
            return;
        }
        // A hero already in a different numbered team is refused, and the hint names that team:
        // GetTeamNum 2 while currentTeamNum is 1 shows "2". A result of 0, or one equal to the
        // current team, falls through to the toggle.
        if (proxy.GetTeamNum(this._data) > 0 && proxy.currentTeamNum != proxy.GetTeamNum(this._data)) {
            Hint.Show(OTManager.Get("guild_hero_had_select", proxy.GetTeamNum(this._data).ToString()));
        } else {
            // Members of the current team leave it. Otherwise joining is checked in this order:
            // team size, one mercenary per team, no duplicate hero, and finally whether the
            // mercenary can be hired.
            if (proxy.IsInTeam(this._data)) {
                proxy.QuitTeam(this._data);
            } else {
                // A team holds at most five heroes; when it is full a TEAM_FULL notification is
                // sent instead of a hint.
                if (proxy.team.Count >= 5) {
                    Facade.Instance.SendNotification(FormationNotes.TEAM_FULL);
                } else if (this._data is GuildMercenaryData && proxy.hasMercenaryInTeam) {
                    string str = OTManager.Get("have_exployed_a_hero");
                    Hint.Show(str);
                } else if (proxy.HasTheSameHeroInTeam(this._data)) {
                    string str = OTManager.Get("exploy_the_same_hero");
                    Hint.Show(str);
                } else {
                    if (this._data is GuildMercenaryData) {
                        GuildMercenaryData gmd = this._data as GuildMercenaryData;
                        // A mercenary that cannot be hired is ignored without a hint.
                        if (!gmd.canBeExployed) {
                            return;
                        }
                    }
                    proxy.JoinTeam(this._data);
                }
            }
        }
    }

	public void _UpdateContent(HeroData data) {
        // Busy and dead markers are reset first, so each branch below only turns on what applies.
        if (this.txtBusy != null) {
            this.txtBusy.gameObject.SetActive(false);
        }
        this.txtDead.enabled = false;
        this._data = data;
		// Player name and hire cost labels exist only on mercenary layouts; a cost of 0 shows the
		// free text instead of a number.
		if (this._txtPlayerName != null) {
			this._txtPlayerName.text = (data as GuildMercenaryData).mercenaryData.playerName;
		}
		if (this._txtExployCost != null) {
			int cost = (data as GuildMercenaryData).mercenaryData.exployCost;
			if (cost == 0) {
				this._txtExployCost.text = OTManager.Get("exploy_for_free");
			}
			else {
				this._txtExployCost.text = cost.ToString();
			}
		}
        Pool.GetComponent<HeroPhoto>(base.gameObject).UpdateContent(this._data);
        // The collider is turned back on by default; the branches below turn it off for dead or
        // busy heroes.
        base.gameObject.GetComponent<BoxCollider>().enabled = true;
        if (proxy.type == CombatFormationPanel.FT_PVP) {
            // PVP state is keyed by owner ID and template ID joined with "_", so owner 7 with
            // template 1002 gives "7_1002". A hero without an entry shows a full HP bar and an
            // empty MP bar.
            if (!HeroManager.instance.usedHeroData.ContainsKey(data.dynamicData.ownerID + "_" + data.tplID)) {
                this.barState.SetActive(true);
                this.txtDead.enabled = false;
                this.imgHP.fillAmount = 1f;
                this.imgMP.fillAmount = 0f;
            }
            else {
                // heroHp 0 marks the hero as dead: the bars are hidden, the dead label is shown
                // and clicks are disabled.
                if (HeroManager.instance.usedHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp == 0) {
                    base.gameObject.GetComponent<BoxCollider>().enabled = false;
                    this.barState.SetActive(false);
                    this.txtDead.enabled = true;
                } else {
                    this.barState.SetActive(true);
                    this.txtDead.enabled = false;
                    // heroHp -1 means full health. Any other value is divided by maxHp, so 300 of
                    // 1200 fills a quarter of the bar.
                    if (HeroManager.instance.usedHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp == -1) {
                        this.imgHP.fillAmount = 1f;
                    } else {
                        this.imgHP.fillAmount = (float)HeroManager.instance.usedHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp / (float)HeroManager.instance.usedHeroData[data.dynamicData.ownerID + "_" + data.tplID].maxHp;
                    }
                    // MP fill is the stored heroMp divided by the hero's maxEnergy.
                    this.imgMP.fillAmount = (float)HeroManager.instance.usedHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroMp / (float)data.maxEnergy;
                }
            }
        }
        else if (proxy.type == CombatFormationPanel.FT_TREASURE) {
            // Heroes in AllMineHero show as busy. While isMine is set they stay unclickable;
            // otherwise only those in oldMineHeros become clickable again, with the busy label
            // hidden. Treasure mode never shows the bars.
            if (TreasureManager.Instance.AllMineHero.ContainsKey(data.tplID)) {
                if (this.txtBusy != null) {
                    this.txtBusy.gameObject.SetActive(true);
                }
                if (TreasureManager.Instance.isMine) {
                    if (this.txtBusy != null) {
                        this.txtBusy.gameObject.SetActive(true);
                    }
                    base.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else if (TreasureManager.Instance.oldMineHeros.Exists((int h) => { return h == data.tplID; })) {
                    if (this.txtBusy != null) {
                        this.txtBusy.gameObject.SetActive(false);
                    }
                    base.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                else {
                    base.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }

            this.barState.SetActive(false);
        }
        else if (proxy.type == CombatFormationPanel.FT_MINE) {
            // Mine mode follows the PVP scheme but reads TreasureHeroData under the same
            // "ownerID_tplID" key.
            if (!HeroManager.instance.TreasureHeroData.ContainsKey(data.dynamicData.ownerID + "_" + data.tplID)) {
                this.barState.SetActive(true);
                this.txtDead.enabled = false;
                this.imgHP.fillAmount = 1f;
                this.imgMP.fillAmount = 0f;
            }
            else {
                if (HeroManager.instance.TreasureHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp == 0) {
                    base.gameObject.GetComponent<BoxCollider>().enabled = false;
                    this.barState.SetActive(false);
                    this.txtDead.enabled = true;
                }
                else {
                    this.barState.SetActive(true);
                    this.txtDead.enabled = false;
                    if (HeroManager.instance.TreasureHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp == -1) {
                        this.imgHP.fillAmount = 1f;
                    }
                    else {
                        this.imgHP.fillAmount = (float)HeroManager.instance.TreasureHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp / (float)HeroManager.instance.TreasureHeroData[data.dynamicData.ownerID + "_" + data.tplID].maxHp;
                    }
                    this.imgMP.fillAmount = (float)HeroManager.instance.TreasureHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroMp / (float)data.maxEnergy;
                }
            }
        } else {
            // Other formation types show neither bars nor the dead label.
            this.txtDead.enabled = false;
            this.barState.SetActive(false);
        }
        // Runs last because the tint and check mark depend on the collider and data set above.
        _UpdateState();
    }

    /// <summary>
    /// The blocks run in order and later ones override the tint and check mark set by earlier ones:
    /// team state first, then mercenary hireability, then treasure mine state.
    /// </summary>
    void _UpdateState() {
        HeroPhoto photo = Pool.GetComponent<HeroPhoto>(this.gameObject);
        // A positive team number means the hero is placed in some team. It gets a badge coloured
        // for teams 1 to 4 and a darkened portrait, and the check mark appears only for the team
        // being edited. Team numbers above 4 keep the badge's previous colour.
        if (proxy.GetTeamNum(this._data) > 0) {
            this.imgTeamNum.gameObject.SetActive(true);
            this._txtTeamNum.gameObject.SetActive(true);
            this._txtTeamNum.text = OTManager.Get("formation_team_num", proxy.GetTeamNum(this._data).ToString());
            switch (proxy.GetTeamNum(this._data)) {
                case 1: this.imgTeamNum.color = GuildManager.instance.teamColor_1; break;
                case 2: this.imgTeamNum.color = GuildManager.instance.teamColor_2; break;
                case 3: this.imgTeamNum.color = GuildManager.instance.teamColor_3; break;
                case 4: this.imgTeamNum.color = GuildManager.instance.teamColor_4; break;
                default: break;
            }
            photo.imgFrame.color = this.darkColor;
            photo.imgPhoto.color = this.darkColor;
            if (proxy.IsInTeam(this._data)) {
                this.imgChcker.enabled = true;
            } else {
                this.imgChcker.enabled = false;
            }
        }
        else {
            this.imgTeamNum.gameObject.SetActive(false);
            this._txtTeamNum.gameObject.SetActive(false);
            if (proxy.IsInTeam(this._data)) {
                photo.imgFrame.color = this.darkColor;
                photo.imgPhoto.color = this.darkColor;
                this.imgChcker.enabled = true;
            }
            else {
				photo.imgFrame.color = Color.white;
				photo.imgPhoto.color = Color.white;
                this.imgChcker.enabled = false;
                // A hero outside every team is still darkened when its stored PVP or mine HP is 0.
                if (proxy.type == CombatFormationPanel.FT_PVP) {
                    if (HeroManager.instance.usedHeroData.ContainsKey(data.dynamicData.ownerID + "_" + data.tplID) && HeroManager.instance.usedHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp == 0) {
                        photo.imgFrame.color = this.darkColor;
                        photo.imgPhoto.color = this.darkColor;
                        this.imgChcker.enabled = false;
                    }
                }
                if (proxy.type == CombatFormationPanel.FT_MINE) {
                    if (HeroManager.instance.TreasureHeroData.ContainsKey(data.dynamicData.ownerID + "_" + data.tplID) && HeroManager.instance.TreasureHeroData[data.dynamicData.ownerID + "_" + data.tplID].heroHp == 0) {
                        photo.imgFrame.color = this.darkColor;
                        photo.imgPhoto.color = this.darkColor;
                        this.imgChcker.enabled = false;
                    }
                }
            }
        }

        // A mercenary that cannot be hired is darkened and made unclickable, whatever the team
        // state.
        if (this._data is GuildMercenaryData) {
            GuildMercenaryData gmd = this._data as GuildMercenaryData;
            if (!gmd.canBeExployed) {
                photo.imgFrame.color = this.darkColor;
                photo.imgPhoto.color = this.darkColor;
                base.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        // In treasure mode, heroes in AllMineHero are darkened and unchecked. When isMine is not
        // set, those in mineHerosList get the check mark back, and those only in oldMineHeros
        // return to white.
        if (proxy.type == CombatFormationPanel.FT_TREASURE) {
            if (TreasureManager.Instance.AllMineHero.ContainsKey(data.tplID)) {
                photo.imgFrame.color = this.darkColor;
                photo.imgPhoto.color = this.darkColor;
                this.imgChcker.enabled = false;
                if (TreasureManager.Instance.isMine) {
                    photo.imgFrame.color = this.darkColor;
                    photo.imgPhoto.color = this.darkColor;
                    this.imgChcker.enabled = false;
                }
                else {
                    if (TreasureManager.Instance.mineHerosList.Exists((int h) => { return h == data.tplID; })) {
                        photo.imgFrame.color = this.darkColor;
                        photo.imgPhoto.color = this.darkColor;
                        this.imgChcker.enabled = true;
                    }
                    else if (TreasureManager.Instance.oldMineHeros.Exists((int h) => { return h == data.tplID; })) {
                        photo.imgFrame.color = Color.white;
                        photo.imgPhoto.color = Color.white;
                        this.imgChcker.enabled = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Detaches the click handler attached in Awake.
    /// </summary>
    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(base.gameObject).onClick -= this._OnClickFormationItem;
        this._data = null;
    }
}
