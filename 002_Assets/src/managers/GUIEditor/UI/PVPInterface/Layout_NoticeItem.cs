/*
 * Notice item layout with a texture image and a claim button.
 */
using UnityEngine;

public class Layout_NoticeItem : MonoBehaviour
{
    public UITexture img;
    public UIButton btnClaim;
}
