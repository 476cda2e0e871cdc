/*
 * Panel layout with back and buy buttons and two labels.
 */
using UnityEngine;

public class Layout_ExchangeSkillPanel : Layout_Panel
{
    public UIButton btnBack;
    public UIButton btnBuy;
    public UILabel text;
    public UILabel ok;
}
