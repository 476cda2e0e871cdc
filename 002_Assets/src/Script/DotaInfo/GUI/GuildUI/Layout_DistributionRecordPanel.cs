/*
 * Panel that exposes a phalanx, a cancel button and a scroll view, and declares no methods.
 */
using UnityEngine;
using ClientServerCommon;

public class Layout_DistributionRecordPanel : Layout_Panel
{
	public AsynPhalanx phalanx;
	public UIButton CancelBtn;
	public UIScrollView scrollView;
}
