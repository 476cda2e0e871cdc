using System;


/// <summary>
/// Settings handed to FormationModule as _data and used to build its FormationProxy.
/// </summary>
public class MutualFormation
{
    /**调整阵法界面类型 0:竞技场防守 1:竞技场进攻  2:世界BOSS防守 3副本防守 4诸侯战防守 5仙魔战防守 6公会战防守  7:公会Boss 8：试练之塔 9：跨服物资战，10:跨服战防守，11:跨服战进攻*/
    public byte type;

    /**阵法ID**/
    public int id;

    /// <summary>
    /// Stays 1 unless the caller sets it.
    /// </summary>
    public int maxTeamCount = 1;

    public System.Action onConfirm;

    public System.Action onCancel;

    /// <summary>
    /// 是否直接退出队伍设置界面而不进行队伍相关的操作
    /// </summary>
    public bool quitWithoutTeamSetting;

    public object otherInfo;
}
