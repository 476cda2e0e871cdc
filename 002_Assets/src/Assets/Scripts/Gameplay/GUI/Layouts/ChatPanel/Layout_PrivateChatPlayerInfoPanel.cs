/*
 * Holds a player's icon, name, level and guild labels plus chat, blacklist and close buttons.
 */
using UnityEngine;

public class Layout_PrivateChatPlayerInfoPanel : Layout_Panel
{
    public UISprite imgPlayerIcon;
    public UILabel txtPlayerName;
    public UILabel txtLevel;
    public UILabel textGuildName;
    
    public UIButton btnChat;
    public UIButton btnBlacklist;
    public UIButton btnClose;
}
