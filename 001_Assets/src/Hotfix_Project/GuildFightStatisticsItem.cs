/*
 * One row of the guild fight statistics list, filled through its data property. It shows the
 * attacker, the defender, win or lose text and the plundered resources, green on a win and red
 * otherwise. It keeps the record's video timestamp so the watch button can request that replay by
 * notification. The widgets come from a layout component on the same object, fetched on first use.
 */
using UnityEngine;
using NetProtocol;
using elsabex;
using PureMVC.Patterns;
using Basic.Managers;

public class GuildFightStatisticsItem : MonoBehaviour, IAsynPhalanxItem<Guild_fight_statistics>
{
    Layout_GuildFightStatisticsItem _mLayout;
    Layout_GuildFightStatisticsItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildFightStatisticsItem>();
            }
            return _mLayout;
        }
    }

    public UILabel offensiveName { get { return _layout.offensiveName; } }
    public UILabel defendName { get { return _layout.defendName; } }
    public UILabel result { get { return _layout.result; } }
    public UILabel plunderRes { get { return _layout.plunderRes; } }
    public UIButton watchBtn { get { return _layout.watchBtn; } }

    private Guild_fight_statistics _data;
    public Guild_fight_statistics data
    {
        get
        {
            return _data;
        }
        set
        {
            // Reference comparison only; a non-null value re-renders the labels every time, even
            // when it is the same object.
            if ((object)value != (object)_data)
            {
                _data = value;
            }
            // Assigning null clears the stored data but leaves the labels showing the previous
            // record.
            if (_data != null)
            {
                ItemData(_data);
            }
        }
    }

    private long _videoTimeStamp = 0;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(watchBtn).onClick += _OnClickWatchBtn;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(watchBtn).onClick -= _OnClickWatchBtn;
        _data = null;
    }

    public void ItemData(Guild_fight_statistics data)
    {
        offensiveName.text = data.offensiveName.ToString();
        defendName.text = data.defendName.ToString();
        // Only a result of 1 counts as a win; any other value shows the lose text.
        result.text = (data.result == 1) ? OTManager.Get("win") : OTManager.Get("lose");
        string color = (data.result == 1) ? "[72ff00]" : "[ff2c2c]";
        // The colour tag is written into the label text before the number: green for a win, red
        // otherwise.
        plunderRes.text = color + data.plunderRes.ToString();
        _videoTimeStamp = data.video_time_stamp;
    }

    void _OnClickWatchBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("GET_GUILD_FIGHT_VIDEO", _videoTimeStamp);
    }
}
