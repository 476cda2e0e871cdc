/*
 * Exposes one AsynPhalanx field set in the Inspector; no methods.
 */
using UnityEngine;

//英雄选择界面
public class Layout_SelectHeroPanel : Layout_Panel {
    public AsynPhalanx phalanx; //英雄列表
}
