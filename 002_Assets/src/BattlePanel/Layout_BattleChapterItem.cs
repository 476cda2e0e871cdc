/*
 * Empty MonoBehaviour with no fields, used as a chapter item component.
 */
using UnityEngine;

public class Layout_BattleChapterItem : MonoBehaviour {
}
