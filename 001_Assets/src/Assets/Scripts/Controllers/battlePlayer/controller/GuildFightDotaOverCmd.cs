/*
 * Reports the result of a multi-round guild fight to the server and reacts to the reply. Execute
 * builds one GuildFightOverItem for each entry in the proxy's replay list, numbered from 1, and
 * fills winner and loser hero lists either from the replay or, for rounds without one, from the
 * stored side data. It then attaches the fight process and a serialized video of the non-null
 * replays, registers a reply listener and sends, using message id 30032 for both. The reply
 * handler unregisters itself, then either stores the returned resource points and signals that the
 * replay is over, or clears the UI and leaves the battle module.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;
using System.Collections.Generic;

public class GuildFightDotaOverCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        MutualDotaData mData = proxy.data;
        List<MatchData> mDatas = mData.replayDatas;
        GuildFightOverUp uc = new GuildFightOverUp();

        uc.items = new GuildFightOverItem[mDatas.Count];
        for (int i = 0; i < mDatas.Count; i++)
        {
            uc.items[i] = new GuildFightOverItem();
            // Round numbers start at 1 and are cast to byte without a check, so they wrap: index
            // 255 gives 256, which becomes 0.
            uc.items[i].round = (byte)(i + 1);
            if (mDatas[i] != null)
            {
                // The result is built from 1 when the attacker won and from 0 otherwise.
                uc.items[i].fightResult = proxy.BuildResult(
                    mDatas[i].isAtkerWin ? (byte)1 : (byte)0
                );
                List<GuildFightWinPlayerList> wpl = new List<GuildFightWinPlayerList>();
                List<GuildFightLostPlayerList> lpl = new List<GuildFightLostPlayerList>();
                // Winners carry max HP, HP and MP, while losers carry only their template id.
                // isAtkerWin decides whether the attacker or the defender heroes fill the winner
                // list.
                if (mDatas[i].isAtkerWin)
                {
                    for (int y = 0; y < mDatas[i].dotaAtkData.Length; y++)
                    {
                        HeroDynamicData d = mDatas[i].dotaAtkData[y];
                        wpl.Add(new GuildFightWinPlayerList {
                            heroTplId = d.tplID,
                            heroMaxHp = d.other.maxHp,
                            heroHp = d.other.hp,
                            heroMp = (short)d.other.mp
                        });
                    }
                    for (int y = 0; y < mDatas[i].dotaDfsData.Length; y++)
                    {
                        HeroDynamicData d = mDatas[i].dotaDfsData[y];
                        lpl.Add(new GuildFightLostPlayerList {
                            heroTplId = d.tplID
                        });
                    }
                }
                else
                {
                    for (int y = 0; y < mDatas[i].dotaDfsData.Length; y++)
                    {
                        HeroDynamicData d = mDatas[i].dotaDfsData[y];
                        wpl.Add(new GuildFightWinPlayerList {
                            heroTplId = d.tplID,
                            heroMaxHp = d.other.maxHp,
                            heroHp = d.other.hp,
                            heroMp = (short)d.other.mp,
                        });
                    }
                    for (int y = 0; y < mDatas[i].dotaAtkData.Length; y++)
                    {
                        HeroDynamicData d = mDatas[i].dotaAtkData[y];
                        lpl.Add(new GuildFightLostPlayerList {
                            heroTplId = d.tplID
                        });
                    }
                }
                uc.items[i].winPlayerList = wpl.ToArray();
                uc.items[i].lostPlayerList = lpl.ToArray();
            }
            else
            {
                uc.items[i].fightResult = proxy.BuildResult(0);
                List<GuildFightWinPlayerList> wpl = new List<GuildFightWinPlayerList>();
                List<GuildFightLostPlayerList> lpl = new List<GuildFightLostPlayerList>();
                if (mData.myDatas[i] != null)
                {
                    for (int y = 0; y < mData.myDatas[i].Count; y++)
                    {
                        HeroDynamicData d = mData.myDatas[i][y].dynamicData;
                        // Heroes without other data contribute only their template id.
                        if (d.other != null)
                        {
                            wpl.Add(new GuildFightWinPlayerList {
                                heroTplId = d.tplID,
                                heroMaxHp = d.other.maxHp,
                                heroHp = d.other.hp,
                                heroMp = (short)d.other.mp
                            });
                        }
                        else 
                        {
                            wpl.Add(new GuildFightWinPlayerList {
                                heroTplId = d.tplID
                            });
                        }
                    }
                }
                else if (mData.oppDatas[i] != null)
                {
                    for (int y = 0; y < mData.oppDatas[i].Count; y++)
                    {
                        HeroDynamicData d = mData.oppDatas[i][y].dynamicData;
                        if (d.other != null)
                        {
                            wpl.Add(new GuildFightWinPlayerList {
                                heroTplId = d.tplID,
                                heroMaxHp = d.other.maxHp,
                                heroHp = d.other.hp,
                                heroMp = (short)d.other.mp
                            });
                        }
                        else 
                        {
                            wpl.Add(new GuildFightWinPlayerList {
                                heroTplId = d.tplID
                            });
                        }
                    }
                }
                uc.items[i].winPlayerList = wpl.ToArray();
                uc.items[i].lostPlayerList = lpl.ToArray();
            }
        }

        // Null rounds are removed only after the items are built. Round numbers therefore still
        // count the unplayed rounds, while the video holds only the played ones.
        mDatas = mDatas.FindAll((it) => {
            return it != null;
        });
        uc.process = proxy.data.process.ToArray();
        uc.video = DotaProxy.SerializeDotaSaveData(mDatas.ToArray());

        // The listener is added before Send so that it is in place when the reply arrives.
        ProtocolManager.AddListener<PtAction<GuildFightOverDown>>(30032, new PtAction<GuildFightOverDown>(_OnGuildFightOver));
        ProtocolManager.Send(30032, uc);
    }

    void _OnGuildFightOver(int errCode, GuildFightOverDown down)
    {
        // A new delegate is passed here. C# delegates compare equal when they wrap the same method
        // on the same target, so this can match the delegate added in Execute if ProtocolManager
        // compares them by equality.
        ProtocolManager.RemoveListener<PtAction<GuildFightOverDown>>(30032, new PtAction<GuildFightOverDown>(_OnGuildFightOver));
        DotaProxy proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        // On success the returned resourcePoints replace the proxy's points before the replay-over
        // signal. Any nonzero code clears the UI, removes DotaModule and sends EXTERNAL_EXIT_DOTA
        // with the proxy data and false.
        if (errCode == 0)
        {
            proxy.data.points = down.resourcePoints;

            SendNotification("FIGHT_QUICK_MATCH_REPLAY_OVER");
        }
        else
        {
            Facade.SendNotification("DOTA_CLEAR_UI");
            MutualDotaData mData = proxy.data;
            short result = proxy.BuildResult(0);
            ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
            Facade.SendNotification(
                "EXTERNAL_EXIT_DOTA",
                new object[] {
                    mData,
                    false
                }
            );
        }
    }
}
