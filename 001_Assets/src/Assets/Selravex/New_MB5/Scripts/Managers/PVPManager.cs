/*
 * Singleton holding a public isOperate flag that is set to true when a C21008 protocol notice
 * arrives with first argument 0; Init registers the handler and Clear removes it.
 */
using UnityEngine;
using Basic.Managers;
using Basic.Game;

public class PVPManager : IManager
{
    public bool isOperate = false;
    public PVPManager()
    {
    }

    private static PVPManager _instance = new PVPManager();
    public static PVPManager instance
    {
        get
        {
            return _instance;
        }
    }

    public void Init()
    {
        ProtocolManager.AddListener((int)ProtocolConfig.Index.C21008, _OnPVPNotice);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener((int)ProtocolConfig.Index.C21008, _OnPVPNotice);
    }

    void _OnPVPNotice(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            instance.isOperate = true;
        }
    }
}
