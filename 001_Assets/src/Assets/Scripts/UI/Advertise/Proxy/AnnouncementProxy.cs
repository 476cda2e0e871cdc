/*
 * Requests announcement data as soon as it is registered, but only when InnerNoticesManager has an
 * instance; the message is sent with a null body, and nothing here reads the reply.
 */
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class AnnouncementProxy : Proxy {

    public static string NAME = "AnnouncementProxy";

    public AnnouncementProxy() : base(NAME) {

    }

    public override void OnRegister() {
        base.OnRegister();
        if (InnerNoticesManager.instance != null) {
            GetAnnouncement(); //发送请求 获取游戏广告通告信息
        }

    }

    public override void OnRemove() {
        base.OnRemove();
    }



    public void GetAnnouncement() {
        Basic.Managers.ProtocolManager.instance.SendMessage(17003, null);
    }



}
