/*
 * Panel layout that exposes one notice label.
 */
using UnityEngine;

public class Layout_PVPBuyNoticePanel : Layout_Panel {

    public UILabel txtNotice;
}
