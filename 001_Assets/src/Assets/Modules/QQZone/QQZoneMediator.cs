/*
 * Opens and closes three gift and rights panels in response to QQZone notifications. Each SHOW
 * case takes its panel from the Pool and calls UpdateInfo only while its field is null, so
 * repeated SHOW notes do not open duplicates. Each HIDE case recycles the panel's object and
 * clears the field, so the next SHOW fetches and refreshes it again.
 */
using System.Collections.Generic;
using Basic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class QQZoneMediator : Mediator
{
    /// <summary>
    /// This name is passed to the base constructor and used by QQZoneModule to remove the mediator.
    /// </summary>
    public static string NAME = "QQZoneMediator";

    private NobleDailyGiftPanel _dailyGiftPanel;
    private NobleNoviceGiftPanel _NoviceGiftPanel;
    private NobleRightsPanel _nobleRightPanel;

    public QQZoneMediator() : base(NAME)
    {
    }

    /// <summary>
    /// Only these six names are delivered to HandleNotification; any name added to the switch must
    /// also be listed here.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(QQZoneNotes.HIDE_DAILY_GIFT_PANEL);
        list.Add(QQZoneNotes.HIDE_NOBLE_RIGHTS_PANEL);
        list.Add(QQZoneNotes.HIDE_NOVICE_GIFT_PANEL);
        list.Add(QQZoneNotes.SHOW_DAILY_GIFT_PANEL);
        list.Add(QQZoneNotes.SHOW_NOBLE_RIGHTS_PANEL);
        list.Add(QQZoneNotes.SHOW_NOVICE_GIFT_PANEL);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case QQZoneNotes.SHOW_DAILY_GIFT_PANEL:
                if (_dailyGiftPanel == null)
                {
                    _dailyGiftPanel = Pool.GetUI<NobleDailyGiftPanel>("GUI_NobleDailyGiftPanel").GetComponent<NobleDailyGiftPanel>();
                    _dailyGiftPanel.UpdateInfo();
                }
                break;
            case QQZoneNotes.HIDE_DAILY_GIFT_PANEL:
                if (_dailyGiftPanel != null)
                {
                    // The field is cleared after recycling, so a second HIDE does nothing and the
                    // next SHOW gets a fresh panel.
                    Pool.Recycle(_dailyGiftPanel.gameObject);
                    _dailyGiftPanel = null;
                }
                break;
            case QQZoneNotes.SHOW_NOBLE_RIGHTS_PANEL:
                if (_nobleRightPanel == null)
                {
                    _nobleRightPanel = Pool.GetUI<NobleRightsPanel>("GUI_NobleRightsPanel").GetComponent<NobleRightsPanel>();
                    _nobleRightPanel.UpdateInfo();
                }
                break;
            case QQZoneNotes.HIDE_NOBLE_RIGHTS_PANEL:
                if (_nobleRightPanel != null)
                {
                    Pool.Recycle(_nobleRightPanel.gameObject);
                    _nobleRightPanel = null;
                }
                break;
            case QQZoneNotes.SHOW_NOVICE_GIFT_PANEL:
                if (_NoviceGiftPanel == null)
                {
                    _NoviceGiftPanel = Pool.GetUI<NobleNoviceGiftPanel>("GUI_NobleNoviceGiftPanel").GetComponent<NobleNoviceGiftPanel>();
                    _NoviceGiftPanel.UpdateInfo();
                }
                break;
            case QQZoneNotes.HIDE_NOVICE_GIFT_PANEL:
                if (_NoviceGiftPanel != null)
                {
                    Pool.Recycle(_NoviceGiftPanel.gameObject);
                    _NoviceGiftPanel = null;
                }
                break;
            default:
                break;
        }
    }
}
