/*
 * Chooses the SDK helper component for a platform. CreateSDKHelp maps an SDKPlatform value to an
 * SDKParent subclass, adds it to the given GameObject and returns it. On an active GameObject,
 * AddComponent runs the helper's Awake at once: SDKParent adds any extra SDK components there and
 * calls DontDestroyOnLoad. Start follows later and runs _InitPlatform. Several platforms share one
 * helper class, and unlisted values fall back to plain SDKParent.
 */
using UnityEngine;

public class SDKFactory  {
    public SDKFactory()
    {
    }

    /// <summary>
    /// Each call adds a new component, so calling it twice on one GameObject leaves two helpers
    /// attached.
    /// </summary>
    public static SDKParent CreateSDKHelp(SDKPlatform platForm, GameObject gameObject)
    {
        Debug.Log("CreateSDKHelp " + platForm);

        SDKParent parent;

        switch (platForm)
        {
            // ZALMERIO and the Facebook build without an SDK share ZALMERIO_SDKHelper.
            case SDKPlatform.ZALMERIO: //zalmerio
            case SDKPlatform.LORVARA_Facebook_NoSDK:
                parent = gameObject.AddComponent<ZALMERIO_SDKHelper>();
                break;
            case SDKPlatform.LORVARA_Facebook_AppStore:
                // GameConfig.LOGINWAY splits this platform: 4 picks the empty web helper and 1 the
                // Android Facebook helper. Any other value, e.g. 0 or 2, picks the iOS helper.
                // With 1, the Android helper still sees this platform value, so it shows the
                // in-game login panel and fails auto-login at once.
                if (GameConfig.LOGINWAY == 4)
                {
                    parent = gameObject.AddComponent<LORVARA_FaceBook_WebSDKHelper>();
                }
                else if (GameConfig.LOGINWAY == 1)
                {
                    parent = gameObject.AddComponent<LORVARA_FaceBook_AndriodSDKHelper>();
                }
                else
                {
                    parent = gameObject.AddComponent<LORVARA_AppStore_IOSSDKHelper>();
                }
                break;
			case SDKPlatform.LORVARA_Kongregate_Web: //Kongregate
				parent = gameObject.AddComponent<LORVARA_Kongregate_WebSDKHelper>();
				break;
            case SDKPlatform.LIANYUN_ANDORIDHM:
                parent = gameObject.AddComponent<Jaltelin_UC_AndroidSDKHelper>();
                break;
            // This variant reuses the same UC helper class as the case above.
            case SDKPlatform.LIANYUN_ANDORIDQH:
                parent = gameObject.AddComponent<Jaltelin_UC_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_IOS: 
                parent = gameObject.AddComponent<Jaltelin_AppStore_IOSSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_ANDORIDLENGJING:
                parent = gameObject.AddComponent<Jaltelin_LengJing_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_ONESDK://独代的依赖onesdk平台
                parent = gameObject.AddComponent<Jaltelin_OneSDK_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_HAIMA:
                parent = gameObject.AddComponent<Jaltelin_HaiMa_IOSSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_4399:
                parent = gameObject.AddComponent<Jaltelin_4399_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_MUZHIGANHM: //muzhiwan
                parent = gameObject.AddComponent<Jaltelin_Muzhiwan_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_YOUYAN:// youyan
                parent = gameObject.AddComponent<Jaltelin_Jaltelin_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_VIVO://vivo
                parent = gameObject.AddComponent<Jaltelin_Vivo_AndroidSDKHelper>();
                break;
            // JX, MEIZU and XIAOMI all map to the same helper class.
            case SDKPlatform.LIANYUN_JX://jinxin
                parent = gameObject.AddComponent<Jaltelin_YouXiDuo_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_MEIZU://meizu
                parent = gameObject.AddComponent<Jaltelin_YouXiDuo_AndroidSDKHelper>();
                break;

            case SDKPlatform.LIANYUN_XIAOMI://xiaomi
                parent = gameObject.AddComponent<Jaltelin_YouXiDuo_AndroidSDKHelper>();
                break;
            case SDKPlatform.DORVEVIA_QQZONE_WEB:
                parent = gameObject.AddComponent<Dorvevia_Qzone_WebSDKHelper>();
                break;
            case SDKPlatform.DORVEVIA_RUSSIA_ANDORID:
                parent = gameObject.AddComponent<Dorvevia_russia_AndroidSDKHelper>();
                break;
            case SDKPlatform.DORVEVIA_RUSSIA_IOS:
                // This helper has no members of its own and relies entirely on IOSSDKParent.
                parent = gameObject.AddComponent<RUSSIA_AppStore_IOSSDKHelper>();
                break; 
            case SDKPlatform.LIANYUN_LE8:
                parent = gameObject.AddComponent<Jaltelin_Le8_IOSSDKHelper>();
                break;
            case SDKPlatform.DORVEVIA_DORVEVIA:
                parent = gameObject.AddComponent<Dorvevia_Dorvevia_SDKHelper>();
                break;
            case SDKPlatform.LIANYUN_XIONGMAOWAN://xiongmaowan
                parent = gameObject.AddComponent<Jaltelin_xiongMaoWan_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_FANYUE://fanyue
                parent = gameObject.AddComponent<Jaltelin_fanYue_AndroidSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_YOULU://youlu
                parent = gameObject.AddComponent<Jaltelin_Youlu_IOSSDKHelper>();
                break;
            case SDKPlatform.LIANYUN_QIXIAZI://qixiazi
                parent = gameObject.AddComponent<Jaltelin_QiXiaZi_AndroidSDKHelper>();
                break;
            // Unlisted platforms get the base SDKParent, with its in-game LoginPanel, an
            // auto-login that reports failure, and a Buy that only shows a test notice.
            default:
                parent = gameObject.AddComponent<SDKParent>();
                break;
        }

        // Every branch assigns parent, so this is always the component just added.
        return parent;
    }

}
