/*
 * Declares the same fields as Layout_FlashCardPanel except phalanx. The two types share no type
 * beyond MonoBehaviour, so code typed to one cannot take the other.
 */
using UnityEngine;

public class Layout_FlashCardPanel3D : MonoBehaviour {
    public UITexture imgBg;
    public UILabel txtFlashCardName;
    public UILabel txtFlashCardFunc;
    public UILabel txtLeftTime;
    public UILabel txtUseForever;
    public UILabel txtDiamondNum;
    public UILabel txtBtnGetFC;
    public GameObject objDiamond;
    public GameObject objTime;
    public UIButton btnGetFlashCard;
    public UIButton btnPray;
    public UIButton btnHelp;
    public UIButton btnShow;
}
