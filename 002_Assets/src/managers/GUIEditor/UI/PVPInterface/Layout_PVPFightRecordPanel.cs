/*
 * Record panel layout with an AsynPhalanx list and a close button.
 */
using UnityEngine;

public class Layout_PVPFightRecordPanel : Layout_Panel
{
    public AsynPhalanx phalanx;
	public UIButton btnClose;
}
