/*
 * Labels for one distribution record row (player, month-day, time, allocator, system) plus a
 * reward object.
 */
using UnityEngine;

public class Layout_DistributionRecordItem : MonoBehaviour 
{
	public UILabel txtPlayerName;
	public UILabel txtMonthDay;
	public UILabel txtTime;
	public UILabel txtAllocatorName;
	public UILabel txtSystem;
	public GameObject reward;
}
