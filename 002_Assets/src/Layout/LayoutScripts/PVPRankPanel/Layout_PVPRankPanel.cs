/*
 * Rank panel holding a close button and an AsynPhalanx for the rows.
 */
using UnityEngine;

public class Layout_PVPRankPanel : Layout_Panel
{
    public UIButton btnClose;
    public AsynPhalanx phalanx;
}
