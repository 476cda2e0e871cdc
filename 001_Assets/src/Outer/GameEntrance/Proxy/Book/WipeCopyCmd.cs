/*
 * Handles a wipe request for Normal and Elite turns. Execute checks stamina, then whether free VIP
 * wipes plus wipe items minus left_wipe_times cover count. A shortfall leads to a diamond purchase
 * alert, or to an elite reset offer when an Elite turn has used up today's entries. Elite turns
 * with entries used up also go to the reset offer even when capacity suffices. Otherwise it sends
 * request 12904 with the caller's wipe type; the reply updates left_wipe_times on every series,
 * shows the reward panel and sends UPDATE_CHAPTER.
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
public class WipeCopyCmd : SimpleCommand
{

    #region Variable Definations
    private DotaType _type;
    private WipeCopyDotaReward _panel; 
    #endregion

    #region Function Definations
    public WipeCopyCmd()
	{ 
	} 
	
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
        // The body is expected as object[] { BookTurn, int count, int wipe type }.
        object[] values = notification.Body as object[];
        BookTurn turn = values[0] as BookTurn;
        int count = (int)values[1];
        // A count of 0 is treated as one wipe.
        count = count == 0 ? 1 : count;
        int tempWipeType = (int) values[2];
        _type = turn.type;


        Log.Debug("count"+count + "turn.lose" + turn.turn.lose_vit);
        //判断体力是否足够
        if (PlayerManager.me.playerPhysicalStrength < count * turn.turn.vit)
        {
            Alert alert = Pool.GetUI<Alert>("GUI_Alert");
            alert.ShowPsNotEnough(string.Empty );
            return;
        }

        //判断进入次数及重置次数足够扫荡
        if (TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].free_wipe_times + ItemManager.instance.GetWipeGoodsNum() - BookManager.instance.GetSeriesData(turn.type).left_wipe_times < count)
        {
            // Capacity is free_wipe_times for the VIP level plus wipe items minus left_wipe_times:
            // with 10 free, 2 items and left_wipe_times 9 the sum is 3, so a count of 4 lands
            // here.
            if (turn.type == DotaType.Normal)
            {
                // For Normal turns, confirming costs one diamond per wipe and sends wipe type 2.
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()), () =>
                {
                    if (PlayerManager.me.playerDiamond < count)
                    {
                        Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
                    }
                    else
                    {
                        SendWipe(turn, count, 2);
                        return;
                    }
                }, null);
                return;
            }
            else if (turn.type == DotaType.Elite)
            {
                Turn_data turnData = BookManager.instance.GetTurnData(turn);
                // An Elite turn that is short and has reached maxTimes wipes today needs a reset;
                // otherwise the player is offered wipes for diamonds.
                if (turnData.wipe_times_today >= turn.turn.maxTimes)  //进入次数耗尽
                {
                    // reset_elite_times for the VIP level caps resets per day; at the cap, an
                    // alert with the copy_get_more_reset_level text is shown and nothing is sent.
                    if (turnData.break_times_today >= TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].reset_elite_times)  //已达上限
                    {
                        Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_get_more_reset_level"));
                        return;
                    }
                    else //购买重置次数
                    {
                        ShowResetEliteLevel(turn, turnData);
                        return;
                    }
                }
                else //进入次数未耗尽  购买进入次数
                {
                    Log.Debug("进入次数未超过可打次数");
                    Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_time_not_enough", count.ToString(), count.ToString()), () =>
                    {
                        if (PlayerManager.me.playerDiamond < count)
                        {
                            Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
                        }
                        else
                        {
                            SendWipe(turn, count, 2);
                            return;
                        }
                    }, null);
                    return;
                }
            }
        }
        else if (turn.type == DotaType.Elite && BookManager.instance.GetTurnData(turn).wipe_times_today >= turn.turn.maxTimes)  //精英关卡 重置关卡
        {
            // Reached when capacity is enough but an Elite turn has already used maxTimes wipes
            // today; the same reset cap applies.
            Turn_data turnData = BookManager.instance.GetTurnData(turn);
            if (turnData.break_times_today >= TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].reset_elite_times)  //已达上限
            {
                Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_get_more_reset_level"));
                return;
            }
            else //购买重置次数
            {
                Log.Debug("turnData.break_times_today"+turnData.break_times_today);
                ShowResetEliteLevel(turn, turnData);
                return;
            }
        }

        Log.Debug(count);
        // Runs only when every check above passed, and uses the caller's wipe type unchanged.
        SendWipe(turn, count, tempWipeType);
	}

    private void ShowResetEliteLevel(BookTurn turn,Turn_data turnData)
    {
        // The price shown is for the next reset, break_times_today + 1, followed by the current
        // reset count.
        Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips",BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1).ToString(), turnData.break_times_today.ToString()), () =>
        {
            // Diamonds are read again when the alert is confirmed, against the same next-reset
            // price.
            if (PlayerManager.me.playerDiamond >=BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1))
            {
                ProtocolManager.Send(12905, new Reset_Elite_Wipe_TimeUp()
                {
                    turn_id = turn.id,
                    type = (byte)turn.type,
                });
            }
            else
            {
                Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
            }
        }, null);
    }

    private void SendWipe(BookTurn turn, int count, int wipeType)
    {
        if (turn != null)
        {
            // Registers the reply handler before sending; the handler removes itself on the first
            // reply.
            ProtocolManager.AddListener<PtAction<Wipe_copyDown[]>>(12904, _OnWipeCopyComplete);

            BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            ProtocolManager.Send(12904, new Wipe_copyUp()
            {
                turn_id = turn.id,
                type = (byte)turn.type,
                wipe_times = (short)count,
                wipe_type = (byte)wipeType
            });
        }
    }

    private void _OnWipeCopyComplete(int errCode,Wipe_copyDown[] down=null)
    {
        ProtocolManager.RemoveListener<PtAction<Wipe_copyDown[]>>(12904, _OnWipeCopyComplete);

        if (errCode == 0)
        {
            // Each returned result adds one to left_wipe_times, which is then capped at
            // free_wipe_times: with a cap of 10, 8 plus 3 results gives 10.
            BookManager.instance.GetSeriesData(_type).left_wipe_times += down.Length;
            BookManager.instance.GetSeriesData(_type).left_wipe_times = Mathf.Min(TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].free_wipe_times, BookManager.instance.GetSeriesData(_type).left_wipe_times);

            int leftWipeTimes = BookManager.instance.GetSeriesData(_type).left_wipe_times;
            // The capped value is copied to every series entry, so all copy types end with the
            // same count.
            BookManager.instance.seriesData.ForEach((item) =>
            {
                item.left_wipe_times = leftWipeTimes;
            });

            // The reward panel is fetched once per command instance and reused on later replies.
            if (_panel == null)
            {
                GameObject obj = Pool.GetUI("GUI_CopyWipeReward");
                _panel = obj.GetComponent<WipeCopyDotaReward>();
            }
            _panel.UpdateContent(down);
            SendNotification("UPDATE_CHAPTER");
        }
        else
        {
            // A failed wipe only logs the error code; counts and panels stay unchanged.
            Log.Debug("扫荡失败"+errCode);
        }
    }
    #endregion
} 
