/*
 * Reward panel that shows two amount labels, num and diamond.
 */
using UnityEngine;

public class Layout_RankRewardPanel : Layout_Panel {

	public UILabel num;	//本次获取的体力数量

    public UILabel diamond;	//本次获取的钻石数量
}
