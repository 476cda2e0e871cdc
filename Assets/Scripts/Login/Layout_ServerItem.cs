/*
 * Two labels for a server list row: the server and its state.
 */
using UnityEngine;

public class Layout_ServerItem : MonoBehaviour
{
    public UILabel servers;
    public UILabel state;
}
