/*
 * Shows the details of one reward item: its name, its description, its icon with grade and part
 * sprites, and a price row that is visible only for a positive sell price. The layout component is
 * looked up once and cached, and each property reads one widget from it. Clicking the mask closes
 * the panel. The click handler is added on init and removed on dispose, but only if the mask still
 * exists.
 */
using UnityEngine;

public class NewActivityRewardsItemInfoPanel : Panel {
    Layout_NewActivityRewardsItemInfoPanel _mLayout;

    /// <summary>
    /// Looked up on first access and cached. A null result is looked up again on the next access.
    /// </summary>
    Layout_NewActivityRewardsItemInfoPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_NewActivityRewardsItemInfoPanel>();
            }
            return _mLayout;
        }
    }
    public GameObject priceGo {
        get {
            return _layout.priceGo;
        }
    }
    
    public UILabel priceName {
        get {
            return _layout.priceName;
        }
    }
    
    public UILabel priceLabel {
        get {
            return _layout.priceLabel;
        }
    }
    
    public UILabel txtItemName {
        get {
            return _layout.txtItemName;
        }
    }
    
    public UISprite pngItemIcon {
        get {
            return _layout.pngItemIcon;
        }
    }
    
    public UISprite pngItemGrade {
        get {
            return _layout.pngItemGrade;
        }
    }
    
    public UILabel txtItemDes {
        get {
            return _layout.txtItemDes;
        }
    }
    
    public UISprite imgPart {
        get {
            return _layout.imgPart;
        }
    }

    // Use this for initialization
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose() {
        if (Mask != null) {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
        }
    }


    void _OnMaskClick(GameObject go) {
        ToClosePanel();
    }

    /// <summary>
    /// On a null entity it logs and returns, leaving every widget with whatever it showed before.
    /// </summary>
    public void UpdateContent(GoodsEntity rewardInfo) {

        if (rewardInfo == null) {
            Log.Debug("rewardInfo为空");
            return;
        }
        txtItemName.text = rewardInfo.goods_name;
        txtItemDes.text = rewardInfo.desc1;
        UIUtil.SetItemSprite(pngItemIcon, pngItemGrade, imgPart, rewardInfo,false);
        // The price label is written even when the row is hidden. For example, a sell_price of 0
        // hides the row but the label still holds "0".
        priceGo.SetActive((rewardInfo.sell_price > 0));
        priceLabel.text = rewardInfo.sell_price.ToString();
        priceName.text = Basic.Managers.OTManager.Get("gui_price");
    }
}
