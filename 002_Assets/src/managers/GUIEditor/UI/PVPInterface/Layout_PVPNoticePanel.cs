/*
 * Notice panel layout with close and ensure UIImageButtons and a notice label.
 */
using UnityEngine;

public class Layout_PVPNoticePanel : Layout_Panel
{
    public UIImageButton btnClose;
    public UIImageButton btnEnsure;
    public UILabel txtNotice;
    
}
