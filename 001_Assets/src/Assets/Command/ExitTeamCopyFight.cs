/*
 * Handles leaving a TeamCopy battle. The first element of the object-array body is the
 * MutualDotaData, and only for TeamCopy does it switch the camera to UI and return the book to the
 * fought turn's chapter.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Access;
using Basic.Core;
using NetProtocol;
using Basic.UI;
using Basic.Managers;
using Config;

public class ExitTeamCopyFightCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        object[] args = notification.Body as object[];
        MutualDotaData dotaData = args[0] as MutualDotaData;
        if (dotaData.type == DotaType.TeamCopy)
        {
            CameraControl.instance.Change(CameraData.Type.UI);
            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if (bookProxy != null)
            {
                bookProxy.GoToPage(BookManager.instance.GetBookTurn(dotaData.id).chapter);
            }
        }
       
    }
}
