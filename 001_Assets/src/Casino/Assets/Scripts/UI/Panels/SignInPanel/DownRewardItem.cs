/*
 * Shows one reward entry in the get-reward list: the properties read widgets from a
 * Layout_DownRewardItem component that is fetched once and cached, and SetItem fills them.
 */
using UnityEngine;

public class DownRewardItem : MonoBehaviour
{
    Layout_DownRewardItem _mLayout;
    /// <summary>
    /// Looked up on first use and kept in _mLayout for later calls.
    /// </summary>
    Layout_DownRewardItem _layout
    {
        get
        {
            if (null == _mLayout)
            {
                _mLayout = GetComponent<Layout_DownRewardItem>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// 奖品图像
    /// </summary>
    public UISprite m_spGoodsItem
    {
        get
        {
            return _layout.m_spGoodsItem;
        }
    }

    /// <summary>
    /// 奖品数量信息
    /// </summary>
    public UILabel m_labGoodsInfor
    {
        get
        {
            return _layout.m_labGoodsInfor;
        }
    }

    /// <summary>
    /// 额外信息
    /// </summary>
    public UILabel m_labInfor
    {
        get
        {
            return _layout.m_labInfor;
        }
    }
    public UISprite pngGrade
    {
        get
        {
            return _layout.pngGrade;
        }
    }
    public UISprite imgPart
    {
        get
        {
            return _layout.imgPart;
        }
    }

    /// <summary>
    /// The icon, grade frame and corner image come from entity through UIUtil.SetItemSprite. The
    /// two labels take the given strings unchanged, and callers pass string.Empty to blank the
    /// extra line.
    /// </summary>
    public void SetItem(string spName, string goodsInfor, string infor, GoodsEntity entity)
    {
        UIUtil.SetItemSprite(m_spGoodsItem, pngGrade, imgPart, entity, false);
        m_labGoodsInfor.text = goodsInfor;
        m_labInfor.text = infor;
    }
}
