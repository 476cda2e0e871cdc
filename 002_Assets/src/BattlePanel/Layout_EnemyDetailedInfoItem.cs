using UnityEngine;

/// <summary>
/// Detail view of one enemy. Unlike Layout_EnemyItem it derives from Layout_Panel, and it shows the
/// grade as both a sprite and a label.
/// </summary>
public class Layout_EnemyDetailedInfoItem : Layout_Panel {

    /// <summary>
    /// 敌人头像
    /// </summary>
    public UISprite pngEnemyIcon;

    /// <summary>
    /// 敌人等级
    /// </summary>
    public UISprite pngEnemyGrade;

    /// <summary>
    /// 敌人等级显示
    /// </summary>
    public UILabel txtEnemyLevel;

    /// <summary>
    /// 敌人描述
    /// </summary>
    public UILabel txtEnemyDes;

    /// <summary>
    /// 敌人名称
    /// </summary>
    public UILabel txtName;

    /// <summary>
    /// 敌人Grade
    /// </summary>
    public UILabel txtGradeLevel;

    /// <summary>
    /// 是否是boss
    /// </summary>
    public GameObject goIsBoss;
}
