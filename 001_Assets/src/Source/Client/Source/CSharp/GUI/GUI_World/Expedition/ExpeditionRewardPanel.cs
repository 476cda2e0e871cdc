/*
 * Shows the money reward of the box the user picked on the expedition map.
 * UpdateExpeditionRewardPanel reads proxy.currentSelectReward, which ExpeditionPanel sets on a box
 * click, so it must run after that click. Clicking the mask sends a hide notification.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;
public class ExpeditionRewardPanel : Panel
{
    
    private Layout_ExpeditionRewardPanel _mLayout;

    private Layout_ExpeditionRewardPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionRewardPanel>();
            }
            return _mLayout;
        }
    }

    public ExpeditionProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    public UILabel txtRewardMoney
    {
        get
        {
            return _layout.txtRewardMoney;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_EXPEDITION_REWARD_PANEL");
    }

    public void UpdateExpeditionRewardPanel()
    {
        // Indexes the reward money by the selected box, so box 4 shows the fifth entry; the array
        // must cover that index.
        txtRewardMoney.text = proxy.getExpeditionDataDown.levelRewardMoney[proxy.currentSelectReward].ToString();
    }
}
