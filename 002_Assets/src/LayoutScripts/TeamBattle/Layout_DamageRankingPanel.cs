/*
 * Damage ranking panel: an AsynPhalanx list inside a UIScrollView.
 */
using UnityEngine;

public class Layout_DamageRankingPanel : Layout_Panel {

    public AsynPhalanx phalanx;  //方阵

    public UIScrollView scrollView; //scrollview
}
