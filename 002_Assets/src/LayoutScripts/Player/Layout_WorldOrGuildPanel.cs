/*
 * Panel with close, world and guild buttons, all assigned in the inspector.
 */
using UnityEngine;

public class Layout_WorldOrGuildPanel : Layout_Panel
{
    public UIButton btnClose;
    public UIButton btnWorld;
    public UIButton btnGuild;
}
