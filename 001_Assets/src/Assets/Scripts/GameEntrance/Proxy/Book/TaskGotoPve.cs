/*
 * Routes a PVE-entry notification to BookProxy. The first element of the body's int list picks the
 * Type: Turn jumps to the current chapter's first turn, Common and Elite open the normal or elite
 * copy, and any other value does nothing.
 */
using Basic.Managers;
using DG.Tweening;
using NetProtocol;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using Config;

// 类    型：命令
// 挂接方式：创建
// 创建日期：2014/7/16 21:46:15
public class TaskGotoPve : SimpleCommand
{
    public enum Type
    {
        Turn, //轮次
        Common,//普通
        Elite//精英
    }
    public TaskGotoPve()
	{ 
	} 
	
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
		List<int> datas = notification.Body as List<int>;
		// The body must be a non-empty List<int>; only index 0 is read.
		switch ((Type)datas[0])
		{
            case Type.Turn:
                proxy.GotoChapterFirstTurn(proxy.currentChapter);
				break;
			case Type.Common:
                proxy.GotoCopy(DotaType.Normal, false);
				break;
			case Type.Elite:
				proxy.GotoCopy(DotaType.Elite, false);
				break;
            default:
                break;
		}
	}
}
