/*
 * Turns a task notification into a claim request on TaskProxy: GET_TASK sends the single int id in
 * the body, and GET_ALL_TASK sends the id of each entry in TaskManager.instance.updateTask.
 */
using System.Linq;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TaskCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        TaskProxy proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

        if (notification.Name == "GET_TASK")
        {
            proxy.GetTask(new int[1] { (int)notification.Body });
        }
        else if (notification.Name == "GET_ALL_TASK")
        {
            proxy.GetTask(TaskManager.instance.updateTask.ConvertAll<int>(m => m.id).ToArray());
        }
    }   
}
