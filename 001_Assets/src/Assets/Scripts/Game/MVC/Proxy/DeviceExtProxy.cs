/*
 * PureMVC proxy registered under the name "DeviceExtProxy", which the module uses to add and
 * remove it. It keeps a token-sent flag and a check counter as state, with a limit of 10 checks.
 */
#region

using System;
using Basic.Extensions;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

#endregion

public class DeviceExtProxy : Proxy
{
    #region Consts

    public static new String NAME = "DeviceExtProxy";

    public const int MAX_TOKEN_CKECK_TIMES = 10;

    #endregion

    #region Data

    private bool _tokenSent = false;

    private int _tokenCheckTimes = 0;

    #endregion

    #region Ctor

    public DeviceExtProxy():base(DeviceExtProxy.NAME)
    {
    }

    #endregion

}
