/*
 * Icon list wrapper exposing one Phalanx assigned in the inspector.
 */
using UnityEngine;

public class Layout_SuperLotteryIconList : MonoBehaviour {

	public Phalanx phalanx;	//方阵
}
