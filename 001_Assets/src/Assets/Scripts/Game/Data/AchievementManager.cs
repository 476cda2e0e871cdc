/*
 * Keeps the client's copy of achievement records and an achievement summary, filled by two network
 * handlers that Init registers. Init must be called once before any data arrives. Each handler
 * writes the shared state, then dispatches UPDATE_ACHIEVEMENT so listeners can re-read updateachi
 * or sums. The single instance is built by a static field initializer.
 */
#region

using NetProtocol;
using System.Collections.Generic;
using Basic.Managers;
using UnityEngine;

#endregion

/// <summary>
/// Achievement manager.
/// </summary>
public class AchievementManager {

    #region Consts

    /// <summary>
    /// The max achievement count.
    /// </summary>
    public const int MAX_ACHIEVEMENT_COUNT = 100;

    public const string UPDATE_ACHIEVEMENT = "UPDATE_ACHIEVEMENT";

    #endregion

    #region singleton

    /// <summary>
    /// The instance.
    /// </summary>
    private static AchievementManager _instance = new AchievementManager();


    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static AchievementManager instance {
        get {
            return _instance;
        }
    }

    #endregion

    #region Data

    public System.Collections.Generic.List<Update_achievementDown> updateachi {
        get { return _updateachi; }
    }

    public Dian_achievementDown sums = new Dian_achievementDown();

    private List<Update_achievementDown> _updateachi = new List<Update_achievementDown>();

    #endregion

    #region Ctor

    /// <summary>
    /// The static initializer runs this while _instance is still null, so that call succeeds; any
    /// later new AchievementManager() throws.
    /// </summary>
    public AchievementManager() {
        if (_instance != null) {
            throw new UnityException("Error: Please use instance to get AchievementManager.");
        }
    }

    #endregion

    #region public

    public void Init() {
        // Protocol 31001 arrives as an error code plus a record array; 31003 arrives as loose
        // arguments to the params handler.
        ProtocolManager.AddListener<Basic.Net.Protocol.PtAction<NetProtocol.Update_achievementDown[]>>(31001, _OnUpdateAchievements);
        ProtocolManager.AddListener(31003, _OnUpdateSumAchievement);
    }

    #endregion

    #region Net Event Handleer

    private void _OnUpdateAchievements(int errCode, Update_achievementDown[] down) {
        if (errCode == 0) {
            foreach (var a in down) {
                var item = a;
                // Upsert by id: a record with the same id is removed and the new one appended, so
                // the list keeps one entry per id and updated entries move to the end, e.g. [A(1),
                // B(2)] plus A'(1) gives [B, A'].
                if (_updateachi.Exists((m => { return m.id == item.id; }))) {
                    _updateachi.RemoveAll(m => { return m.id == item.id; });
                    _updateachi.Add(item);
                }
                else {
                    _updateachi.Add(item);
                }
            }
            // Listeners hear about record changes only when errCode is 0.
            EventManager.Dispatch(instance, UPDATE_ACHIEVEMENT, new object[0]);
        }
    }

    private void _OnUpdateSumAchievement(params object[] args) {
        Log.Debug("------------" + args[1].ToString());
        // args[0] is the error code and args[1] the payload; the as cast sets sums to null if the
        // payload is another type.
        if ((int)args[0] == 0) {
            sums = args[1] as Dian_achievementDown;
            
        }
        // This dispatch runs whatever the error code, so listeners may be notified with sums
        // unchanged.
        EventManager.instance.DispatchEvent(instance, UPDATE_ACHIEVEMENT, new object[0]);
    }
    #endregion
}
