/*
 * Fills a page of enemy cards, built from the Layout_GuildFightEnemyItem children that
 * UIUtil.GetChildrenByName returns for "Panel_". The promoting type chooses the slots: health uses
 * the first two, power uses those from index 2 on, and common uses all of them. Slots beyond the
 * data receive an empty EnemyPlayerInfo, and each card decides how to show it.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class GuildFightEnemyPage : MonoBehaviour {

  void Start() {
    // The card list is built only once; UpdateContent builds it the same way if it runs before
    // Start.
    if (this._items != null) {
      return;
    } // if

    List<Layout_GuildFightEnemyItem> items = UIUtil.GetChildrenByName<Layout_GuildFightEnemyItem>(gameObject, "Panel_", 1, 4);
    if (null == items) {
      return;
    } // if

    _items = new List<GuildFightEnemyItem>();
    for (int k = 0; k < items.Count; k++) {
      _items.Add(Pool.GetComponent<GuildFightEnemyItem>(items[k]));
    } // for
  } // Start

  private List<GuildFightEnemyItem> _items;
    // update each data
  public void UpdateContent(GuildManager.GuildFightPromotingType type, EnemyPlayerInfo[] data) {
    if (_items == null) {
      List<Layout_GuildFightEnemyItem> items = UIUtil.GetChildrenByName<Layout_GuildFightEnemyItem>(gameObject, "Panel_", 1, 4);
      if (null == items) {
        return;
      } // if

      _items = new List<GuildFightEnemyItem>();
      for (int k = 0; k < items.Count; k++) {
        _items.Add(Pool.GetComponent<GuildFightEnemyItem>(items[k]));
      } // for
    }// if
    // Reverses the caller's array in place, so slots fill from its last entry onward; passing the
    // same array again flips it back.
    System.Array.Reverse(data);
    switch (type) {
    case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_HEALTH:
      // This loop always touches slots 0 and 1, filling whichever has no data with an empty
      // EnemyPlayerInfo and activating both.
      for (int k = 0; k < 2; k++) {
        if (k < data.Length) {
          _items[k].EnemyItemInfo(type, data[k]);
        }
        else {

          _items[k].EnemyItemInfo(type, new EnemyPlayerInfo());
        } // else

        _items[k].gameObject.SetActive(true);
      } // for
      break;
    case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_POWER:
      for (int k = 2; k < _items.Count; k++) {
        // Slot k shows data[k - 2]; for example, slot 3 shows the second entry of the reversed
        // array.
        if (k - 2 < data.Length) {
          _items[k].EnemyItemInfo(type, data[k - 2]);
        }
        else {
          _items[k].EnemyItemInfo(type, new EnemyPlayerInfo());
        } // else

        _items[k].gameObject.SetActive(true);
      } // for
      break;
    case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_COMMON:
      for (int k = 0; k < _items.Count; k++) {
        if (k < data.Length) {
          _items[k].EnemyItemInfo(type, data[k]);
        }
        else {
          _items[k].EnemyItemInfo(type, new EnemyPlayerInfo());
        } // else

        _items[k].gameObject.SetActive(true);
      } // for
      break;
    default:
      break;
    } // switch
  } // UpdateContent
} // GuildFightEnemyPage
