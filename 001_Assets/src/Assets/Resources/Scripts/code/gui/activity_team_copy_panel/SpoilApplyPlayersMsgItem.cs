/*
 * One row of the applicant list. Assigning data fills the rank, level, name, head icon and frame,
 * and it picks one of two level images by the vip flag.
 */
using UnityEngine;

public class SpoilApplyPlayersMsgItem : MonoBehaviour, IAsynPhalanxItem<SpoilApplyPlayerMsg> {
    private Layout_SpoilApplyPlayersMsgItem _mLayout;
    Layout_SpoilApplyPlayersMsgItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_SpoilApplyPlayersMsgItem>();
            }
            return _mLayout;
        }
    }
    
    SpoilApplyPlayerMsg _data;

    UILabel txtRanking { get { return _layout.txtRanking; } }
    UILabel txtLevelNum { get { return _layout.txtLevelNum; } }
    UILabel txtPlayerName { get { return _layout.txtPlayerName; } }
    UISprite headIcon { get { return _layout.headIcon; } }
    UISprite headFrame { get { return _layout.headFrame; } }
    GameObject levelImg1 { get { return _layout.levelImg1; } }
    GameObject levelImg2 { get { return _layout.levelImg2; } }
    /// <summary>
    /// Any non-null assignment redraws, even of the same instance. Assigning null clears _data but
    /// leaves the old labels visible.
    /// </summary>
    public SpoilApplyPlayerMsg data {
        get { return _data; }
        set {
            var cv = value;
            if (cv != _data) {
                _data = value;
            }
            if (_data != null) {
                UpdateItem();
            }
        }
    }

    void UpdateItem() {
        txtRanking.text = data.ranking.ToString();
        txtLevelNum.text = data.down.playerLevel.ToString();
        txtPlayerName.text = data.down.playerName;
        headIcon.spriteName = data.down.icon;
        // The frame id is turned into a sprite name through ItemManager.
        headFrame.spriteName = ItemManager.instance.GetIconFromId(data.down.frame);
        // vip 0 shows levelImg1; any other value shows levelImg2.
        if(data.down.vip == 0) {
            levelImg1.SetActive(true);
            levelImg2.SetActive(false);
        }
        else {
            levelImg1.SetActive(false);
            levelImg2.SetActive(true);
        }
    }
}
