/*
 * Keeps the player's task states, keyed by task id, as the server pushes them in
 * UPDATE_ACHIEVEMENT messages, and answers the UI's questions by joining each state with its row
 * in the task table (TPLManager.taskTplItems, matched on task_id). Init adds the push listener and
 * records the previous login way. Clear removes the listener and forgets all states, so Init must
 * run again before pushes are handled. Every change, pushed or made locally through
 * FinishTaskById, dispatches UPDATE_TASK so listeners can redraw.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The tasks (achievements): their state from the 31001 pushes over the task table.
public class TaskManager : IManager
{
    public const string UPDATE_TASK = "UPDATE_TASK";
    /// <summary>
    /// Statuses are ordered. The checks use &gt;= and &lt;, so a rewarded task (3) also counts as
    /// finished, and FinishTaskById never sets it back to 2.
    /// </summary>
    public const byte STATUS_DOING = 1;
    public const byte STATUS_FINISHED = 2;
    public const byte STATUS_REWARDED = 3;
    private const string LOGIN_WAY_KEY = "task_last_login_way";

    private static TaskManager _instance = new TaskManager();
    public static TaskManager instance { get { return _instance; } }

    public List<Update_achievementDown> updateTask = new List<Update_achievementDown>();
    public List<int> STAMINA_TASK = new List<int> { 1500, 1501, 1502 };
    public LoginWay lastLoginWay;
    public bool isDownGiftTaskDone { get { return IsFinishedTaskById(DOWN_GIFT_TASK); } }
    private const int DOWN_GIFT_TASK = 5016;

    private readonly Dictionary<int, Update_achievementDown> _tasks = new Dictionary<int, Update_achievementDown>();
    private bool _inited;

    private TaskManager() { }

    public void Init()
    {
        // Init runs once until Clear resets _inited. Without this, a second call would add the
        // listener again and overwrite lastLoginWay with the current way.
        if (_inited) return;
        _inited = true;
        // The saved way is read before the current one is stored, so lastLoginWay is the way of
        // the previous Init. On a first run, with nothing saved, it equals GameConfig.LOGINWAY.
        lastLoginWay = (LoginWay)PlayerPrefs.GetInt(LOGIN_WAY_KEY, GameConfig.LOGINWAY);
        PlayerPrefs.SetInt(LOGIN_WAY_KEY, GameConfig.LOGINWAY);
        ProtocolManager.AddListener<PtAction<Update_achievementDown[]>>((int)ProtocolCmd.UPDATE_ACHIEVEMENT, _OnUpdateTasks);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_achievementDown[]>>((int)ProtocolCmd.UPDATE_ACHIEVEMENT, _OnUpdateTasks);
        _inited = false;
        _tasks.Clear();
        updateTask.Clear();
    }

    public Update_achievementDown GetTaskById(int id)
    {
        Update_achievementDown task;
        return _tasks.TryGetValue(id, out task) ? task : null;
    }

    public List<Update_achievementDown> GetTaskByType(int type)
    {
        var list = new List<Update_achievementDown>();
        foreach (var t in _tasks.Values)
        {
            // Task states with no table row are left out of every type.
            var entity = GetTaskEntity(t.id);
            if (entity != null && entity.type == type) list.Add(t);
        }
        return list;
    }

    public Tasklist GetTaskEntity(int id)
    {
        var items = TPLManager.instance.taskTplItems;
        return items == null ? null : Array.Find(items, t => t.task_id == id);
    }

    public Tasklist[] GetTaskEntityByType(byte type)
    {
        var items = TPLManager.instance.taskTplItems;
        return items == null ? new Tasklist[0] : Array.FindAll(items, t => t.type == type);
    }

    public GoodsSpec[] GetTaskRewards(Tasklist task)
    {
        return task == null || task.awardsGoods == null ? new GoodsSpec[0] : task.awardsGoods;
    }

    public bool IsFinishedTaskById(int id)
    {
        var task = GetTaskById(id);
        return task != null && task.status >= STATUS_FINISHED;
    }

    public void FinishTaskById(int id)
    {
        var task = GetTaskById(id);
        // An id the server has not pushed gets a new state with only its id set, so the task reads
        // as finished locally. A later push for that id replaces this object.
        if (task == null) _tasks[id] = task = new Update_achievementDown { id = id };
        if (task.status < STATUS_FINISHED) task.status = STATUS_FINISHED;
        EventManager.instance.DispatchEvent(this, UPDATE_TASK);
    }

    // a task the list shows: its table row names where to go and the player reached its level
    public bool CanGoto(Update_achievementDown task)
    {
        var entity = GetTaskEntity(task.id);
        return entity != null && entity.goto_type != null && entity.goto_type.Length > 0
            && (PlayerManager.me == null || PlayerManager.me.playerLevel >= entity.min_level);
    }

    public bool CanTaskOperate()
    {
        return _HasReward(t => t.type != (int)TaskType.Activity);
    }

    public bool CanActivityOperate()
    {
        return _HasReward(t => t.type == (int)TaskType.Activity);
    }

    private bool _HasReward(Predicate<Tasklist> match)
    {
        foreach (var t in _tasks.Values)
        {
            // Only status exactly FINISHED counts as a reward to collect, so doing (1) and
            // rewarded (3) tasks are skipped.
            if (t.status != STATUS_FINISHED) continue;
            var entity = GetTaskEntity(t.id);
            if (entity != null && match(entity)) return true;
        }
        return false;
    }

    private void _OnUpdateTasks(int errCode, Update_achievementDown[] down = null)
    {
        // An error or a null push changes nothing and dispatches no event.
        if (errCode != 0 || down == null) return;
        foreach (var t in down)
        {
            _tasks[t.id] = t;
            // Removing before adding keeps one entry per id and moves it to the end: pushes [5, 7]
            // and then [5] leave [7, 5].
            updateTask.RemoveAll(u => u.id == t.id);
            updateTask.Add(t);
        }
        EventManager.instance.DispatchEvent(this, UPDATE_TASK);
    }
}
