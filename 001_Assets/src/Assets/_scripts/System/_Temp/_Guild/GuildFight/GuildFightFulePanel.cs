/*
 * Shows the guild fight rules in a panel. Assigning parent switches off that panel's buff effects,
 * and _Dispose switches them back on and drops the reference. Both the mask and the close button
 * close the panel.
 */
using Basic.Managers;
using UnityEngine;
using UnityEngine.UI;

public class GuildFightFulePanel : Panel {

  public UILabel txtRule {
    get { return _layout.txtRule; }
  } // txtRule

  public UIButton btnClose {
    get { return _layout.btnClose; }
  } // btnClose

  private Layout_GuildFightFulePanel _layout {
    get {
      if (_mLayout == null) {
        _mLayout = GetComponent<Layout_GuildFightFulePanel>();
      } // if
      return _mLayout;
    } // get
  } // _layout
  private Layout_GuildFightFulePanel _mLayout = null;

  private GuildFightPanel _parent;
  /// <summary>
  /// Assigning a parent immediately switches its buff effects off; _Dispose restores them.
  /// </summary>
  public GuildFightPanel parent { get { return _parent; } set { _parent = value; _parent.DeActivateBuffEffects(); } }

  protected override void _Init() {

    txtRule.text = OTManager.Get("guild_fight_rule");

    // The mask and the close button share one handler; _Dispose removes both subscriptions.
    Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
  } // _Init

  protected override void _Dispose() {
    if (_parent != null) {
      _parent.ActivateBuffEffects();
      _parent = null;
    } // if

    Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
  } // _Dispose

  private void _OnMaskClick(GameObject go) {
    Audio.PlayClickClose();
    ToClosePanel();
  } // _OnMaskClick

} // GuildFightFulePanel
