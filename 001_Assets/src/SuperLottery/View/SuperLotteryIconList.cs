/*
 * Draws one placed bet as a row of hero icons, with one icon per hero ID in that bet.
 */
using UnityEngine;
using Basic.Managers;

public class SuperLotteryIconList : MonoBehaviour
{
    private Layout_SuperLotteryIconList _mLayout;
    private Layout_SuperLotteryIconList _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_SuperLotteryIconList>();
            return _mLayout;
        }
    }

    public Phalanx phalanx
    {
        get
        {
            return _layout.phalanx;
        }
    }

    public void UpdateSuperLotteryIconList(int[] betList)
    {
        // The phalanx is sized to the bet's length before filling, and slot i gets the icon for
        // betList[i].
        phalanx.Reset(1, betList.Length, betList.Length);
        for (int i = 0; i < betList.Length; i++)
        {
            phalanx.Get<SuperLotteryIcon>(i).UpdateSuperLotteryIcon(betList[i]);
        }
    }
}
