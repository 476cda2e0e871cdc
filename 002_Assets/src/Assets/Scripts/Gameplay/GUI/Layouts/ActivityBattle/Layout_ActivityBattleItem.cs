/*
 * Exposes one button reference, set in the Inspector; no behaviour.
 */
using UnityEngine;

public class Layout_ActivityBattleItem : MonoBehaviour {
    public UIButton btnItem;
}
