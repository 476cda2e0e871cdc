/*
 * Tracks which tutorials the player has finished and drives the guide flow from that list. On
 * register it either asks the server for progress or, above level 55, marks everything finished at
 * once. The reply fills _overToturials and routes the player to the learn-fight battle or the
 * town. Show, hide and over notifications then open the pooled Toturial panel or record finished
 * steps, and each record is sent to the server. The finished list is also cached in GamePrefs as
 * comma-separated ids under a per-server, per-player key, written only after the server answers
 * with error code 0.
 */
using Basic.Net;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using Basic.Net.Protocol;

public class GuideMediator : Mediator
{
    public static string NAME = "GuideMediator";

    public const string LEARN_FIGHT_DATA = "learn_fight_toturial";
    public const string KEY_PREFIX = "ZSZB_TOTURIAL_";

    /// <summary>
    /// Example: server 5 and player 1001 give "ZSZB_TOTURIAL_5_1001".
    /// </summary>
    string key
    {
        get
        {
            return KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId;
        }
    }

    private Alert _alert;
    private Toturial _toturial;

    /// <summary>
    /// Finished tutorials; stays null until the first progress reply arrives, so the passed checks
    /// depend on that reply.
    /// </summary>
    private List<ToturialType> _overToturials;
    /// <summary>
    /// Listed types skip the early hide in _ShowToturial even when already finished.
    /// </summary>
    private List<ToturialType> _canRepeatToturials; //可以重复显示的引导

    /// <summary>
    /// -1 until the learn fight starts, then 0; each MATCH_1 show adds one before showing, so the
    /// first battle step shown is 1.
    /// </summary>
    private int _learnFightStep = -1;
    /// <summary>
    /// Comma-separated ids sent with the cover message; saved to prefs again when the server
    /// confirms it.
    /// </summary>
    private string _over = string.Empty;

    public GuideMediator() : base(NAME) { }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction>(33002, _OnUpdateToturialProcessComplete);
        ProtocolManager.AddListener<PtAction>(33003, _OnUpdateToturialProcessCover);
        ProtocolManager.AddListener<PtAction<Get_toturial_processDown>>(33001, _OnUpdateGuild);

        _canRepeatToturials = new List<ToturialType>
        {
            ToturialType.TOWN_4,
            ToturialType.TOWN_11,
            ToturialType.TOWN_16,
            ToturialType.TOWN_17,
            ToturialType.TOWN_20,
            ToturialType.TOWN_21
        };

        // Above level 55 every tutorial is marked done without asking the server for progress.
        if (PlayerManager.me.playerLevel > 55)
        {
            _UpdateToturialProgress();
        }
        else
        {
            ProtocolManager.Send(33001);
        }
    }

    void _OnUpdateToturialProcessCover(int errCode)
    {
        if (errCode == 0)
        {
            GamePrefs.SetString(key, _over);
            GamePrefs.Save();
        }
    }

    void _OnUpdateToturialProcessComplete(int errCode)
    {
        if (errCode == 0)
        {
            // Stores the enum values, e.g. a list whose types have values 1 and 5 becomes "1,5".
            string newOver = string.Join(",", _overToturials.ConvertAll<string>(t => ((int)t).ToString()).ToArray());
            GamePrefs.SetString(key, newOver);
            GamePrefs.Save();
        }
    }

    void _OnUpdateGuild(int errCode, Get_toturial_processDown down = null)
    {
        if (errCode == 0)
        {
            // Only the first non-empty reply builds the list; later replies are ignored once it
            // has entries.
            if (_overToturials == null || _overToturials.Count < 1)
            {
                _overToturials = new List<ToturialType>(Array.ConvertAll(down.process, (int id) => { return (ToturialType)id; }));

                // Catch-up rules applied before routing; GuideModule.IsToturialPassed reaches back
                // into this mediator, so it reads the list just built.
                if (GuideModule.IsToturialPassed(ToturialType.MATCH_1) && !GuideModule.IsToturialPassed(ToturialType.TOWN_4))
                {
                    _UpdateToturialProgress(ToturialType.TOWN_2);
                }

                if (GuideModule.IsToturialPassed(ToturialType.HERO_3))
                {
                    _UpdateToturialProgress(ToturialType.WORKSHOP_6);
                }

                _ShowToturial();
            }
        }
    }

    public override void OnRemove()
    {
        if (_toturial != null)
        {
            Pool.Recycle(_toturial.gameObject);
            _toturial = null;
        }

        ProtocolManager.RemoveListener<PtAction<Get_toturial_processDown>>(33001, _OnUpdateGuild);
        ProtocolManager.RemoveListener<PtAction>(33002, _OnUpdateToturialProcessComplete);
        ProtocolManager.RemoveListener<PtAction>(33003, _OnUpdateToturialProcessCover);
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> ls = new List<string>();
        ls.Add(GuideNotes.SHOW_TOTURIAL);
        ls.Add(GuideNotes.HIDE_TOTURIAL);
        ls.Add(GuideNotes.OVER_TOTURIAL);
        ls.Add(GuideNotes.OVER_TOTURIAL_NOTREMOVE);
        return ls;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case GuideNotes.SHOW_TOTURIAL:
                LoadingPanel.HideLoading();
                // The body is either a ToturialType, shown at step 0 or, for MATCH_1, at the next
                // learn-fight step, or an object array holding type and step.
                if (notification.Body is ToturialType)
                {
                    if (((ToturialType)notification.Body) == ToturialType.MATCH_1)
                    {
                        if (!_IsToturialPassed(ToturialType.MATCH_1))
                        {
                            // The action record is sent only for the first battle step, while the
                            // counter is still 0.
                            if (_learnFightStep == 0)
                            {
                                Toturial.SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION65);
                            }
                            _learnFightStep++;
                            _ShowToturial((ToturialType)notification.Body, _learnFightStep);
                        }
                    }
                    else
                    {
                        _ShowToturial((ToturialType)notification.Body);
                    }
                }
                else if (notification.Body is object[])
                {
                    object[] body = notification.Body as object[];
                    _ShowToturial((ToturialType)body[0], (int)body[1]);
                }

                break;
            case GuideNotes.HIDE_TOTURIAL:
                if (_toturial != null && _toturial.gameObject.activeSelf)
                {
                    _toturial.gameObject.SetActive(false);
                }
                break;
            case GuideNotes.OVER_TOTURIAL:
                if (notification.Body != null)
                {
                    _UpdateToturialProgress((ToturialType)notification.Body);
                }
                else
                {
                    // No body: a confirmation alert asks whether to skip, and confirming marks all
                    // tutorials done. The _alert guard keeps a second alert from opening until the
                    // first closes.
                    if (_alert == null)
                    {
                        _alert = Pool.GetUI<Alert>("GUI_Alert", true);
                        _alert.SetAlertInfo(OTManager.Get("toturial_pass"), new Action(_UpdateToturialProgress),
                        () => { _alert = null; });
                    }
                }
                break;
            case GuideNotes.OVER_TOTURIAL_NOTREMOVE:
                if (notification.Body != null)
                {
                    _UpdateToturialNotRemove((ToturialType)notification.Body);
                }
                else
                {
                    if (_alert == null)
                    {
                        _alert = Pool.GetUI<Alert>("GUI_Alert", true);
                        _alert.SetAlertInfo(OTManager.Get("toturial_pass"), new Action(_UpdateToturialProgress),
                        () => { _alert = null; });
                    }
                }
                break;
        }
    }

    void _ShowToturial(ToturialType type, int step = 0)
    {
        // A finished, non-repeatable type only hides an existing panel; if none exists yet, one is
        // created and the lookup below decides.
        if (_IsToturialPassed(type) && _toturial != null && !_canRepeatToturials.Contains(type))
        {
            _toturial.gameObject.SetActive(false);
            return;
        }

        if (_toturial == null)
        {
            _toturial = Pool.GetUI<Toturial>("GUI_Toturial");
        }

        GUI_ToturialData data = _toturial.GetToturialData(type, step);

        if (data != null)
        {
            _toturial.Show(type, step);
            // Show can set isBreak; the flag is cleared here and the panel is hidden instead of
            // shown.
            if (_toturial.isBreak == false)
            {
                if (!_toturial.gameObject.activeSelf)
                {
                    _toturial.gameObject.SetActive(true);
                }
            }
            else
            {
                _toturial.isBreak = false;
                if (_toturial.gameObject.activeSelf)
                {
                    _toturial.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (_toturial.gameObject.activeSelf)
            {
                _toturial.gameObject.SetActive(false);
            }
        }
    }

    void _ShowToturial()
    {
        Debug.Log("_ShowToturial" + Enum.GetNames(typeof(ToturialType)).GetLength(0) + ":" + _overToturials.Count);
        // Finished once the count reaches the number of enum names minus one, e.g. 39 entries for
        // 40 names.
        if (Enum.GetNames(typeof(ToturialType)).GetLength(0) - 1 <= _overToturials.Count)
        {
            ModuleManager.instance.GotoModule(typeof(TownModule));
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));

            //投放完成，强制结束
            FaceBookAppEvent.Instance.CallAppEventCompletedTutorial();
        }
        else if (_IsToturialPassed(ToturialType.MATCH_1))
        {
            Log.Debug("xxxxxxxxxxxxxxxxxxxxxxxxxxxx");
            ModuleManager.instance.GotoModule(typeof(TownModule));
        }
        else
        {
            LoginPrepareProgressPanel.Hide();
            // _learnFightStep is reset to 0 after entering, so the first MATCH_1 show sends the
            // action record.
            _EnterLearnFight();
            _learnFightStep = 0;
        }
    }

    public bool IsToturialPassed(ToturialType type)
    {
        return _IsToturialPassed(type);
    }

    bool _IsToturialPassed(ToturialType type)
    {
        return _overToturials.Contains(type);
    }

    void _UpdateToturialNotRemove(ToturialType type)
    {
        // Same record as _UpdateToturialProgress(type), but without the check that removes the
        // guide module.
        if (!_overToturials.Contains(type))
        {
            _overToturials.Add(type);
            ProtocolManager.Send(33002, new Complete_toturialUp() { process = (int)type });
        }
    }

    void _UpdateToturialProgress(ToturialType type)
    {
        if (!_overToturials.Contains(type))
        {
            _overToturials.Add(type);
            ProtocolManager.Send(33002, new Complete_toturialUp() { process = (int)type });
        }

        // Reaching the same threshold used in _ShowToturial() removes the guide module.
        if (Enum.GetNames(typeof(ToturialType)).GetLength(0) - 1 <= _overToturials.Count)
        {
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        }
    }

    void _UpdateToturialProgress()
    {
        // Marks every tutorial finished: all enum values except 9999 are joined into one string,
        // saved locally and sent with the cover message.
        Array array = Enum.GetValues(typeof(ToturialType));
        List<int> newOverTemp = new List<int>();
        foreach (var de in array)
        {
            // Parsing the name returns the member's value, e.g. a member with value 7 adds 7.
            newOverTemp.Add(Convert.ToInt32(Enum.Parse(typeof(ToturialType), de.ToString())));
        }
        newOverTemp.Remove(9999);
        _over = string.Join(",", newOverTemp.ConvertAll<string>(t => t.ToString()).ToArray());
        GamePrefs.SetString(key, _over);
        GamePrefs.Save();
        ProtocolManager.Send(33003, new Cover_toturialUp() { process = newOverTemp.ToArray() });

        if (_toturial != null)
        {
            _toturial.justHide = false;
            if (_toturial.gameObject.activeSelf)
            {
                _toturial.gameObject.SetActive(false);
            }
        }

        // Restores normal time speed before switching modules; _overToturials itself is not
        // updated here.
        Time.timeScale = 1f;
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        ModuleManager.instance.GotoModule(typeof(TownModule));
    }

    void _EnterLearnFight()
    {
        TextAsset resMessage = Resourcer.Get<TextAsset>("OTHER", LEARN_FIGHT_DATA);

        // The bundled text asset's bytes are turned into replay data, which is passed to
        // GotoModule along with DotaModule.
        MutualDotaData data = DotaProxy.BuildReplayMutualDotaData(resMessage.bytes);
        ModuleManager.instance.GotoModule(typeof(DotaModule), data);
    }
}
