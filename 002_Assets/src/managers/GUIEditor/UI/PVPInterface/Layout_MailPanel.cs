/*
 * Mail panel layout with an AsynPhalanx list and cancel and read-all buttons.
 */
using UnityEngine;

public class Layout_MailPanel : Layout_Panel
{
    public AsynPhalanx phalanx;
    public UIButton btnCancel;
    public UIButton btnReadAll;
}
