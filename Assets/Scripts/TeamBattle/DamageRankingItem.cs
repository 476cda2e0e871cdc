/*
 * Fills one damage-ranking cell as soon as its data is assigned. Row bundles the server entry with
 * its place and the list's top damage, so each cell can scale its slider on its own.
 */
using NetProtocol;
using UnityEngine;

// A row of the guild damage ranking: place, head, level, name, damage and its share of the best damage.
public class DamageRankingItem : MonoBehaviour, IAsynPhalanxItem<DamageRankingItem.Row>
{
    public class Row
    {
        public int ranking;
        public int maxDamage;
        public DamageRankingDataDown data;
    }

    private Layout_DamageRankingItem _mLayout;
    private Row _data;

    private Layout_DamageRankingItem _layout
    {
        get
        {
            // Fetched once, then cached.
            if (_mLayout == null) _mLayout = GetComponent<Layout_DamageRankingItem>();
            return _mLayout;
        }
    }

    public Row data
    {
        get { return _data; }
        set
        {
            _data = value;
            // A null row or entry returns early and leaves the cell showing its previous contents.
            if (_data == null || _data.data == null) return;
            DamageRankingDataDown d = _data.data;
            _layout.txtRankingNum.text = _data.ranking.ToString();
            UIUtil.SetPlayerIconSprite(_layout.headIcon, d.headIcon);
            _layout.headFrame.spriteName = ItemManager.instance.GetIconFromId(d.headFrame);
            _layout.txtPlayerLevel.text = d.playerLevel.ToString();
            // Exactly one level image is shown when vip is 0 or positive.
            _layout.levelImg1.SetActive(d.playerVip == 0);
            _layout.levelImg2.SetActive(d.playerVip > 0);
            _layout.txtPlayerName.text = d.playerName;
            _layout.txtDamageNum.text = d.damageValue.ToString();
            // 300 damage of a 1200 maximum gives 0.25. A maximum of 0 gives 0 instead of dividing
            // by zero.
            _layout.sliderDamage.value = _data.maxDamage > 0 ? Mathf.Clamp01(d.damageValue / (float)_data.maxDamage) : 0f;
        }
    }
}
