/*
 * Empty base MonoBehaviour extended by M_Chain, M_Liner and the other M_ effects.
 */
using UnityEngine;

public class M_MoveEffect : MonoBehaviour {
}
