/*
 * Manual allocation row that holds either a spoil item block (name, count, apply count, time,
 * allocate button, reward) or a chapter name block.
 */
using UnityEngine;

public class Layout_ManualAllocationItem : MonoBehaviour 
{
	public GameObject spoilItem;
	public GameObject chapterName;

	public UILabel txtSpoilName;
	public UILabel txtSpoilNum;
	public UILabel txtApplyNum;
	public UILabel txtAfterTime;
	public UIButton btnAllocation;
	public GameObject reward;
	
	public UILabel txtChapterName;
}
