/*
 * Fight record row layout with result and player sprites, player detail and rank change labels,
 * and select and share buttons.
 */
using UnityEngine;

public class Layout_PVPFightRecordItem : MonoBehaviour {
    public UISprite pngFightResult;
    public UISprite pngPlayerIcon;
    public UILabel txtPlayerName;
    public UILabel txtPlayerlevel;
    public UILabel txtPlayerFightTime;
    public UILabel txtPlayerRankChange;
    public UISprite pngPlayerRankChange;
    public UIButton btnSelectRecord;
    public UIButton btnShare;
}
