/*
 * Holds the forging screen's equipment name, properties, description and required-level labels,
 * along with its sprites and two integer column offsets. It also holds a star container, a
 * background, and the forge button with its label.
 */
using UnityEngine;

public class Layout_ForgingPanel : Layout_Panel
{
    public UILabel equipmentNameLable;
    public UILabel equipmentPropertiesLable;
    public UILabel equipmentDescLable;
    public UILabel equipmentNeedLevelLable;

    public UISprite equipmentSprite;
    public UISprite icon;
    public UISprite propBackground;

    // 两列属性间的水平间距
    public int descLabelOffset;
    public int propLabelOffset;

    // 星级
    public Phalanx stars;

    public UISprite backgroundSprite;

    // 锻造按钮
    public UIButton forgingBtn;
    public UILabel forgingBtnLabel;
}
