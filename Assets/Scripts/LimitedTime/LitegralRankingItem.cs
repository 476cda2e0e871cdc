/*
 * Shows one ranking row when data is set. The place is not in the data but comes from the row's
 * position: its index in the parent AsynPhalanx's items if there is a parent phalanx, otherwise
 * its sibling index.
 */
using NetProtocol;
using UnityEngine;

// A row of the points ranking: place (a medal for the first three), player name, points.
public class LitegralRankingItem : MonoBehaviour, IAsynPhalanxItem<LitegralRankingData>
{
    private Layout_LitegralRankingItem _mLayout;
    private LitegralRankingData _data;

    private Layout_LitegralRankingItem _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_LitegralRankingItem>();
            return _mLayout;
        }
    }

    public LitegralRankingData data
    {
        get { return _data; }
        set
        {
            _data = value;
            // Setting null leaves the row as it was shown.
            if (_data != null) _UpdateItem();
        }
    }

    private void _UpdateItem()
    {
        // The sibling index is used only when no AsynPhalanx is above the row.
        int ranking = transform.GetSiblingIndex();
        AsynPhalanx phalanx = GetComponentInParent<AsynPhalanx>();
        if (phalanx != null) ranking = phalanx.items.IndexOf(gameObject);
        // The index starts at zero, so index 0 is place 1.
        ranking += 1;
        bool medal = ranking <= 3;
        _layout.imgSpBest.gameObject.SetActive(medal);
        _layout.txtRanking.gameObject.SetActive(!medal);
        // Places 1 to 3 use sprites "pt_cheng_1" to "pt_cheng_3"; place 4 shows the text "4".
        if (medal) _layout.imgSpBest.spriteName = "pt_cheng_" + ranking;
        else _layout.txtRanking.text = ranking.ToString();
        _layout.txtPlayerName.text = _data.playerName;
        _layout.txtLitegralValue.text = _data.litegralValue.ToString();
    }
}
