/*
 * Holds three button references set in the Inspector; no logic.
 */
using UnityEngine;

public class Layout_GotoShare : MonoBehaviour {
    public UIButton btnRead;
    public UIButton btnAuthorization;
    public UIButton btnInformation;
}
