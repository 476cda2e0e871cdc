/*
 * Ranking panel layout that pairs a scroll view with an AsynPhalanx.
 */
using UnityEngine;

public class Layout_LitegralRankingPanel : Layout_Panel {
    public UIScrollView scrollView;
    public AsynPhalanx phalanx;
}
