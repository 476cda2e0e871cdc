/*
 * String keys for the growth fund notifications handled by GrowthFundMediator; each value equals
 * its constant's name.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using Basic.Widgets;
using Basic.Functions;

public class GrowthFundNotes
{
	public const string SHOW_GROWTH_FUND_PANEL = "SHOW_GROWTH_FUND_PANEL";
	public const string UPDATE_GROWTH_FUND_DATA = "UPDATE_GROWTH_FUND_DATA";
	public const string UPDATE_GROWTH_FUND_INVEST_INFO = "UPDATE_GROWTH_FUND_INVEST_INFO";
	public const string HIDE_GROWTH_FUND_PANEL = "HIDE_GROWTH_FUND_PANEL";
}
