/*
 * An empty proxy registered under a fixed name, so the module can remove it by that name.
 */
using NetProtocol;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class NoticesProxy : Proxy {
    public static string NAME = "InnerNoticesProxy";

    public NoticesProxy() : base(NAME) {

    }

    public override void OnRegister() {

    }
}
