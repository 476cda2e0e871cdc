/*
 * Init hides both record blocks and empties the list before sending the request, so nothing shows
 * until the reply. The update shows each block only when its id is nonzero. It fills the ranking
 * from array order and moves the list content to one of three preset positions, depending on how
 * many blocks are visible.
 */
using NetProtocol;
using UnityEngine;

// The server-wide record of the team copy chapter (GUI_HighestDamageRecordPanel): the guild that killed the boss
// fastest, the first kill, and the highest damages with their heroes. Asks the server (21017; the book proxy passes
// the answer on through UPDATE_HIGHEST_DAMAGE_RECORD_PANEL); the mask closes it.
public class HighestDamageRecordPanel : Panel
{
    private const int CODE_HIGHEST_DAMAGE = 21017;

    private Layout_HighestDamageRecordPanel _mLayout;

    private Layout_HighestDamageRecordPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_HighestDamageRecordPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        _layout.fastestComplete.SetActive(false);
        _layout.firstBlood.SetActive(false);
        _layout.phalanx.Build<HighestDamageItem, HighestDamageItem.Row>(0, 1, new HighestDamageItem.Row[0]);
        ProtocolManager.instance.SendMessage(CODE_HIGHEST_DAMAGE, null);
    }

    protected override void _Dispose()
    {
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    public void UpdateHighestDamageRecordPanel(TeamHighestDamageDataDown data)
    {
        // A null reply leaves the panel as Init left it.
        if (data == null) return;
        // A fastestGuildId of 0 hides the fastest-clear block.
        bool fastest = data.fastestGuildId != 0;
        _layout.fastestComplete.SetActive(fastest);
        if (fastest)
        {
            UIUtil.SetPlayerIconSprite(_layout.fastGuildIcon, data.fastestGuildIcon);
            _layout.fastGuildFrame.spriteName = ItemManager.instance.GetIconFromId(data.fastestGuildFrame);
            _layout.fastGuildName.text = data.fastestGuildName;
            _layout.fastGuildId.text = data.fastestGuildId.ToString();
            _layout.txtCompleteTime.text = _FormatSeconds(data.fastestCompleteTime);
        }
        // A playerId of 0 hides the first-kill block.
        bool first = data.playerId != 0;
        _layout.firstBlood.SetActive(first);
        if (first)
        {
            UIUtil.SetPlayerIconSprite(_layout.headIcon, data.headIcon);
            _layout.headFrame.spriteName = ItemManager.instance.GetIconFromId(data.headFrame);
            _layout.txtLevelNum.text = data.playerLevel.ToString();
            _layout.levelImg1.SetActive(data.playerVip == 0);
            _layout.levelImg2.SetActive(data.playerVip > 0);
            _layout.txtPlayerName.text = data.playerName;
            _layout.txtGuildName.text = data.guildName;
            // firstTime is Unix seconds and is shown in device-local time.
            _layout.txtDate.text = System.DateTimeOffset.FromUnixTimeSeconds(data.firstTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
        }
        HighestDamageData[] damages = data.highestDamageDatas ?? new HighestDamageData[0];
        HighestDamageItem.Row[] rows = new HighestDamageItem.Row[damages.Length];
        for (int i = 0; i < damages.Length; i++) rows[i] = new HighestDamageItem.Row { ranking = i + 1, data = damages[i] };
        _layout.phalanx.Build<HighestDamageItem, HighestDamageItem.Row>(rows.Length, 1, rows);
        // the list sits under what is shown above it: positions[0] with both records, [1] with one, [2] with none
        int shown = (fastest ? 1 : 0) + (first ? 1 : 0);
        if (_layout.content != null && _layout.positions != null && _layout.positions.Length > 2 - shown)
            _layout.content.transform.localPosition = _layout.positions[2 - shown];
        if (_layout.scrollView != null) _layout.scrollView.ResetPosition();
    }

    private static string _FormatSeconds(int seconds)
    {
        // 3725 s gives "01:02:05". Hours are not wrapped: 90000 s gives "25:00:00".
        System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }

    private void _OnClickClose(GameObject go)
    {
        SendNotification("HIDE_HIGHEST_DAMAGE_RECORD_PANEL");
    }
}
