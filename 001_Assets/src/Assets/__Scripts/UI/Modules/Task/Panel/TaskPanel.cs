/*
 * Shows the task list for one task type inside an AsynPhalanx. UpdateTask stores the requested
 * type and, once _Init has run, filters, sorts and builds the rows; a call made before _Init is
 * replayed from _type during _Init. Each _Init pushes a town UI state that disables the task menu,
 * and _Dispose pops it. Pops made without a close-button click are deferred and counted, then paid
 * off together on the next close by button. Disposal also checks whether the task-finish tutorial
 * step should be shown.
 */
using PureMVC.Patterns;
using UnityEngine;
using Basic;
using Basic.Managers;

public class TaskPanel : Panel
{

	private Layout_TaskPanel _mLayout;
    /// <summary>
    /// Set by _Init; UpdateTask only builds rows once this is true.
    /// </summary>
    private bool _isInit = false;//是否初始化完
    /// <summary>
    /// Tells _Dispose whether the close button caused the current closing.
    /// </summary>
    private bool _isBtnCloseAction = false;
    /// <summary>
    /// Number of disposals since the last button close whose state pop was deferred.
    /// </summary>
    private int _closedNotByBtnClose = 0;
    /// <summary>
    /// Stays -1 until UpdateTask is called, so an _Init with no earlier request builds no list.
    /// </summary>
    private int _type = -1;//需要显示的任务数据

    private Layout_TaskPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TaskPanel>();
            }
            return _mLayout;
        }
    }

    public AsynPhalanx phalanx { get { return _layout.phalanx; } }
    public UIButton CancelBtn { get { return _layout.CancelBtn; } }
    public UILabel titil { get { return _layout.titil; } }
    public UIScrollView scrollView { get { return _layout.scrollView; } }

	protected override void _Init()
	{
        _isBtnCloseAction = false;
        _isInit = true;

        if(_type > 0){
            UpdateTask(_type);
        }

		Pool.GetComponent<UIEventListener>(CancelBtn.gameObject).onClick += _OnClickClosebtn;
        scrollView.ResetPosition();
        // Pushed once per _Init; the loop in _Dispose pops it.
        facade.SendNotification(TownNotes.PUSH_TOWNUI_STATE,TownUIBase.State.Bar_Menu_DisableTask);
	}

    public void OnClickAllGet(GameObject go){
        // Iterates over the built rows but reads ids from TaskManager.instance.updateTask at the
        // same index.
        for(int i = 0;i<phalanx.items.Count;i++){
            facade.SendNotification(TaskNotes.GET_ALL_TASK,TaskManager.instance.updateTask[i].id);
        }
    }

    public void UpdateTask(int type)
    {
        _type = type;
        if(!_isInit)
        {
            return;
        }

        // Type 1 gets the daily-activity title; every other type gets the general task title.
        titil.text = type == 1 ? OTManager.Get("task_daily_activity") : OTManager.Get("task_task");
		// Status 3 entries are dropped, then only those CanGoto accepts are kept and sorted before
		// building.
		var todo = TaskManager.instance.GetTaskByType(type).FindAll(e => e.status != 3);
		var todoEnd = todo.FindAll( e => TaskManager.instance.CanGoto(e) );
		todoEnd.Sort((a,b)=>_CompareTo(a,b));
		phalanx.Build<Taskitems, NetProtocol.Update_achievementDown>(todoEnd.Count, 1, todoEnd.ToArray());
    }

	/// <summary>
	/// Orders rows by status descending. On equal status, a row whose first goto_type is 0 goes
	/// after one whose value is non-zero; otherwise higher progress comes first. Example: with
	/// equal status, goto types 0 and 3 give -(0.CompareTo(3)) = 1, so the 0 row sorts last.
	/// </summary>
	private int _CompareTo(NetProtocol.Update_achievementDown a, NetProtocol.Update_achievementDown b)
	{
		if(a.status == b.status)
		{
			Tasklist t1 = TaskManager.instance.GetTaskEntity(a.id);
			Tasklist t2 = TaskManager.instance.GetTaskEntity(b.id);
			if(t1.goto_type[0] == 0 && t2.goto_type[0] != 0 || t1.goto_type[0] != 0 && t2.goto_type[0] == 0)
			{//功能未开放
				return -t1.goto_type[0].CompareTo(t2.goto_type[0]);
			}
			return -a.progress.CompareTo(b.progress);
		}
		return -a.status.CompareTo(b.status);
	}

    void _OnClickClosebtn(GameObject go)
    {
        _isBtnCloseAction = true;
        facade.SendNotification(TaskNotes.HIDE_TASK_PANEL);
		Audio.PlayClickClose();

        // The right bar is shown again only when no panels remain open.
        if (Panel.allPanels.Count <= 0)
        {
            facade.SendNotification(TownNotes.SHOW_TOWNUI_RIGHT_BAR);
        }

	}

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(CancelBtn.gameObject).onClick -= _OnClickClosebtn;
        if (_isBtnCloseAction)
        {

            // Runs _closedNotByBtnClose + 1 times. Example: two earlier non-button closes followed
            // by a button close pop the state three times, then reset the count.
            for (int i = 0; i <= _closedNotByBtnClose; i++)
            {
                facade.SendNotification(TownNotes.POP_TOWNUI_STATE,TownUIBase.State.Bar_Menu_DisableTask);
            }

            _closedNotByBtnClose = 0;
        }
        else
        {
            _closedNotByBtnClose++;
        }
        _ShowToturial();
    }

    /// <summary>
    /// Requests the task-finish tutorial only if that step is not yet passed and at least one hero
    /// can be called under the All filter.
    /// </summary>
    private void _ShowToturial()
    {
        if (!GuideModule.IsToturialPassed(ToturialType.Part2_11_TaskFinish))
        {
            Debug.Log("IsToturialPassed*******Get_New_Hero");
            HeroProxy hp = Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
            HeroProxy.FilterType type = HeroProxy.FilterType.All;
            if (hp.GetFilterCanCallHeroes(type).Count > 0)
            {
                facade.SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.Part2_11_TaskFinish, 1 });
            }
        }

    }

	/// <summary>
    /// 请求ID的任务界面上的领取按钮
	/// </summary>
	/// <returns>The task item toturial by I.</returns>
	/// <param name="id">Identifier.</param>
	public GameObject GetTaskItemToturialById(int id)
	{
		// Returns the claim button of the first row whose data id matches, or null when no row
		// matches.
		foreach(var child in phalanx.items)
		{
			var t = child.GetComponent<Taskitems>();
			if(t.data.id == id)
			{
				return t.btnRead.gameObject;
			}
		}
		return null;
	}
}
