/*
 * Collects the Inspector references and tuning values for one selectable entry: name and level
 * labels, sprites, a level-up effect object, two progress players and a star container. It also
 * holds press-and-hold timing values and two effect positions. It has no methods, so these values
 * matter only where other code reads them.
 */
using UnityEngine;

public class Layout_GetHeroItemChose : MonoBehaviour {
    public UILabel name;
    public UISprite imgItem;
    public UILabel levelLabel;

    // 选择按钮用的背景
    public GameObject bg;

    // 选择精灵
    public UISprite selectionSprite;
    // 满级提示
    public UILabel expFullTips;

    // 显示数据
    public GameObject parent;

    // 碎片标记
    public UISprite propSprite;

    //升级特效
    public GameObject levelUpEffect;

    public UILabel usedNumLabel;

    /// <summary>
    //延迟时间
    /// </summary>
    public float longPressDelay; 
    
    /// <summary>
    /// 连加的延迟时间
    /// </summary>
    public float delay;
    
    /// <summary>
    /// 连加间隔时间，值越小数值加速度增加越快
    /// </summary>
    public float interval;

    // 进度条动画
    public ProgressAnimationPlayer player;
    public Phalanx stars;
    public ProgressAnimationPlayer sliderForegroundSprite;
    
    // 特效的坐标
    public Vector3 effectsPos1;
    public Vector3 effectsPos2;
}
