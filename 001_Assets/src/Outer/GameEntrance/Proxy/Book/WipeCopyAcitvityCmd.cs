/*
 * Handles a wipe request for an activity-copy turn. Execute reads turn, count and wipe type from
 * the body, then checks stamina, remaining activity fights and wipe items in that order. When all
 * pass it sends request 27005, and the reply handler shows rewards and broadcasts two panel
 * refresh notifications. When items run short on an Activity turn, an alert offers to pay diamonds
 * and sends with wipe type 2 on confirm. The reply listener is added per send and removed on the
 * first reply.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using DG.Tweening;
using NetProtocol;
using UnityEngine;
using PureMVC.Patterns;

// 功能名称：扫荡副本
// 类    型：命令
// 挂接方式：创建
// 创建日期：2014/7/16 21:46:15
public class WipeCopyAcitvityCmd : SimpleCommand
{
    #region Variable Definations
    private DotaType _type;
    private WipeCopyAcitveDotaReward _panel; 
    private BookTurn _turn;
    #endregion

    #region Function Definations
    public WipeCopyAcitvityCmd()
	{ 
	} 
	
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
        base.Execute(notification);
        // The body is expected as object[] { BookTurn, int count, int wipe type }.
        object[] values = notification.Body as object[];
        _turn = values[0] as BookTurn;
        int count = (int)values[1];
        // A count of 0 is treated as one wipe.
        count = count == 0 ? 1 : count;
        int tempWipeType = (int)values[2];
        _type = _turn.type;

        // Stamina must cover count times the per-run cost: 3 wipes at vit 6 need 18.
        if (PlayerManager.me.playerPhysicalStrength < count * _turn.turn.vit)
        {
            Alert alert = Pool.GetUI<Alert>("GUI_Alert");
            alert.ShowPsNotEnough(string.Empty);
            return;
        }

        //判断进入次数及重置次数足够扫荡(活动副本
        if (_turn.turn.maxTimes - BookManager.instance.GetActivityData((int)_turn.chapter.chapter.activityType).fightcount < count)
        {
                // Reached when maxTimes minus today's fight count for this activity type is below
                // count, such as 5 - 4 = 1 left with 2 requested.
                Hint.Show(OTManager.Get("2700004"));
        }
        else
        {
            if (ItemManager.instance.GetWipeGoodsNum() < count)// 道具不够使用  提示购买
            {
                // Only Activity turns get the purchase offer; other types with too few items end
                // here with no alert.
                if(_turn.type == DotaType.Activity)
                {
                    Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()), () =>
                    {
                        // The check charges one diamond per wipe, and confirming sends wipe type
                        // 2.
                        if (PlayerManager.me.playerDiamond < count)
                        {
                            Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
                        }
                        else
                        {
                            _sendWipe(_turn, count, 2);
                            return;
                        }
                    }, null);
                }
                
            }
            else
            {
                _sendWipe(_turn, count, tempWipeType);
                return;
            }
        }
	}

    private void _sendWipe(BookTurn turn, int count, int wipeType)
    {
        if (turn != null)
        {
            // Registers the reply handler before sending the request.
            ProtocolManager.AddListener<PtAction<Wipe_Acitve_copyDown[]>>(27005, _onWipeCopylete);
            
            ProtocolManager.Send(27005, new Wipe_Active_copyUp()
            {
                turn_id = turn.id,
                wipe_times = (short)count,
                wipe_type = (byte)wipeType
            });
        }
    }

    private void _onWipeCopylete(int errCode,Wipe_Acitve_copyDown[] down=null)
    {
        // Removing the handler first gives each send a single reply callback.
        ProtocolManager.RemoveListener<PtAction<Wipe_Acitve_copyDown[]>>(27005, _onWipeCopylete);

        if (errCode == 0)
        {
            // The reward panel is created once per command instance and reused on later replies.
            if (_panel == null)
            {
                GameObject obj = Pool.Get("GUI_CopyWipeReward", Scene.Instance.uiLayer2D);
                _panel = obj.AddComponent<WipeCopyAcitveDotaReward>();
            }
            _panel.UpdateContent(down);

            SendNotification("UPDATE_ACTIVITY_DETAILS_PANEL");
            SendNotification("UPDATE_ACTIVITY_LEVEL_PANEL");
        }
        else
        {
            // A nonzero error code only logs a warning; no notifications are sent.
            Log.Warning("errCode"+errCode);
        }
    }
    #endregion
} 
