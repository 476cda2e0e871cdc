/*
 * A panel that compares the previous record holder's damage with the new damage and shows two
 * reward amounts with their icons. UpdateShow fills it from a TeamCopyHighestRecordDown message,
 * and clicking the mask returns the panel to the pool.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class TeamHighest : Panel
{
    Layout_TeamHighest _mLayout;
    Layout_TeamHighest _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TeamHighest>();
            }
            return _mLayout;
        }
    }

    UISprite playerLogo { get { return _layout.playerLogo; } }
    UISprite playerFrame { get { return _layout.playerFrame; } }
    UILabel playerName { get { return _layout.plauerName; } }
    UILabel playerLevel { get { return _layout.playerLevel; } }
    UILabel oldDamage { get { return _layout.oldDamage; } }
    UILabel curDamage { get { return _layout.curDamage; } }
    UILabel diamondAmount { get { return _layout.diamondAmount; } }
    UILabel coinAmount { get { return _layout.coinAmount; } }
    UIButton mask { get { return _layout.mask; } }
    UISprite reward1 { get { return _layout.reward1; } }
    UISprite reward2 { get { return _layout.reward2; } }

    protected override void _Init()
    {
        // The handler is assigned with =, which replaces any handler already on the listener;
        // _Dispose removes it again.
        Pool.GetComponent<UIEventListener>(mask).onClick = OnClickMask;
        base._Init();
    }

    public void UpdateShow(NetProtocol.TeamCopyHighestRecordDown data)
    {
        // Both reward sprites are cleared first, so a failed lookup below leaves them blank
        // instead of showing the previous icons.
        reward1.spriteName = string.Empty;
        reward2.spriteName = string.Empty;
        
        // The frame falls back to an empty sprite when no goods entity exists for it.
        var entity = ItemManager.instance.GetGoodsEntity(data.oldPlayerFrame);
        playerFrame.spriteName = entity == null ? string.Empty : entity.icon;
        playerLogo.spriteName = data.oldPlayerIcon;
        playerName.text = data.oldPlayerName;
        playerLevel.text = data.oldPlayerLevel.ToString();
        // Each damage label prefixes the number with text fetched from OTManager by key.
        oldDamage.text = OTManager.Get("oldDamage") + data.oldDamage.ToString();
        curDamage.text = OTManager.Get("curDamage") + data.newDamage.ToString();
        // rewards must hold at least two entries: index 0 fills the diamond label and reward1, and
        // index 1 fills the coin label and reward2. Their goods entities are used without a null
        // check.
        diamondAmount.text = data.rewards[0].amount.ToString();
        coinAmount.text = data.rewards[1].amount.ToString();
        GoodsEntity tempGoodEntityDiamond = ItemManager.instance.GetGoodsEntity(data.rewards[0].goodId);
        reward1.spriteName = tempGoodEntityDiamond.icon;
        GoodsEntity tempGoodEntityCoin = ItemManager.instance.GetGoodsEntity(data.rewards[1].goodId);
        reward2.spriteName = tempGoodEntityCoin.icon;


    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(mask).onClick -= OnClickMask;
        base._Dispose();
    }
    void OnClickMask(GameObject go)
    {
        Pool.Recycle(gameObject);
    }
}
