/*
 * Field-less MonoBehaviour that the lottery item and new-hero layouts reference by type.
 */
using UnityEngine;

public class Layout_LotteryRotation : MonoBehaviour {
}
