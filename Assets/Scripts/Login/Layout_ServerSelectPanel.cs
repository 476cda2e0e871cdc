/*
 * Server selection references: a button, server and state labels, a PhalanxTeam and its scroll
 * view.
 */
using UnityEngine;
using Basic.Managers;

public class Layout_ServerSelectPanel : Layout_Panel
{
    public UIButton btntext;
    public UILabel server;
    public UILabel state;
    public PhalanxTeam ph;
    public UIScrollView uiScrollView;
}
