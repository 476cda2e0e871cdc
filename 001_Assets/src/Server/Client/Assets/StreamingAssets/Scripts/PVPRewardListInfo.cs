/*
 * One reward cell: ItemDisplay on the same object shows the goods by id, and the count label shows
 * the given text unchanged.
 */
using UnityEngine;
public class PVPRewardListInfo : MonoBehaviour
{
    private Layout_PVPRewardListInfo _mLayout;
    private Layout_PVPRewardListInfo _layout {
        get{
            if (_mLayout == null){
                _mLayout = GetComponent<Layout_PVPRewardListInfo>();
            }
            return _mLayout;
        }
    }

    public UILabel txtReawrdcount {
        get {
            return _layout.txtReawrdcount;
        }
    }

	public void UpdateRewardList(int goodsId, string count)
	{
		Pool.GetComponent<ItemDisplay>(gameObject).UpdateContent(goodsId);
		txtReawrdcount.text = count;
	}
}
