/*
 * Invite panel references: invite-all, send and search buttons, a search input and label, and a
 * phalanx.
 */
using UnityEngine;

public class Layout_SocialInvitePanel : MonoBehaviour
{
    public UIButton btnInviteAll;

    public UIButton btnSend;

    public UIButton btnSearch;

    public UIInput iptSearch;

    public UILabel txtSearch;

    public Phalanx ph;
}
