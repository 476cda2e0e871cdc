/*
 * Holds inspector-set references for a hall screen: eleven BtnSet entries, five GameObjects, and
 * two camera positions, one named for after the guild opens and one for before.
 */
using UnityEngine;

public class Layout_HollUI : MonoBehaviour
{
    public BtnSet btnPVP;
    public BtnSet btnshop;
    public BtnSet btnGuild;
    public BtnSet btnBattle;
    public BtnSet btnLottery;
    public BtnSet btnExpedition;
    public BtnSet btnHideShop;
    public BtnSet btnActivityBattle;
    public BtnSet btnEnchant;
    public BtnSet btnProphesy;
    public BtnSet btnTreasure;
    public GameObject goGuildFightFlag;
    public GameObject goPvpShow;
    public GameObject goRewardShow;
    public GameObject goActivityShow;
    public GameObject goGuildAppliersShow;
    public Vector3 afterOpenGuildCameraPos;
    public Vector3 beforeOpenGuildCameraPos;
}
