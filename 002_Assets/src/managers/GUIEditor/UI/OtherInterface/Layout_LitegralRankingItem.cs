/*
 * Ranking row layout with a best sprite and rank, player name and value labels.
 */
using UnityEngine;

public class Layout_LitegralRankingItem : MonoBehaviour {

    public UISprite imgSpBest;
    public UILabel txtRanking;
    public UILabel txtPlayerName;
    public UILabel txtLitegralValue;
}
