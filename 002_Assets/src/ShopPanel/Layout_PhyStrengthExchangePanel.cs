/*
 * PhyStrength exchange dialog: OK and cancel buttons, and content, diamond and amount labels.
 */
using UnityEngine;

public class Layout_PhyStrengthExchangePanel : Layout_Panel
{
    public UIButton btnCancel;
    public UIButton btnOK;
    public UILabel txtContent; //terms 文本显示框

    public UILabel txtDiamiond;//多少钻石
    public UILabel txtpsPs;  //增加多少体力
}
