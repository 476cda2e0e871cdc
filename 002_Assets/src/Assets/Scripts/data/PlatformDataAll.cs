using UnityEngine;

public class PlatformDataAll
{
    public const string LORVARA_VERSION = "1.5.5";
    public const string JALTELIN_VERSION = "1.0.7";
    public const string JALTELIN_VERSION_SERVER = "1.0.9";
    public const string DORVEVIA_VERSION = "1.0.0";
	
	public static PlatformData[] all = new PlatformData[] {
        new PlatformData(){
            id = PlatformDataEnum.lorvara_facebook_android_release,
            platform = SDKPlatform.lorvara_facebook,
            
            versionType = VersionType.release,
            
            language = Language.EN_US,
            
            ip = "account.sample-game.example",
            defaultIp = "203.0.113.10",
            
            port = 7301,
            bindPort = 7302,
            
            
            host = "https://cdn.sample-game.example/zszb/lorvara/release/en_us/android/" + LORVARA_VERSION + "/",
            
            
            payCallbackUrl = "http://203.0.113.10:6005/ps/googleplay.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/googleplay.do",
            
            version = "1.5.5",
            bundleVersion = "1.5.5",
            platform_gameKey = "YOUR_GAME_KEY",
			
			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.lorvara_facebook_ios_release,
            platform = SDKPlatform.lorvara_facebook,
            
            versionType = VersionType.release,
            
            language = Language.EN_US,
            
            ip = "account.sample-game.example",
            defaultIp = "203.0.113.10",
            
            port = 7301,
            bindPort = 7302,
            
            host = "https://cdn.sample-game.example/zszb/lorvara/release/en_us/ios/" + LORVARA_VERSION + "/",
            
            payCallbackUrl = "http://203.0.113.10:6005/ps/appstore.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/appstoreSandbox.do",
            
            version = "1.5.5",
            bundleVersion = "1.5.5",
            platform_gameKey = "YOUR_GAME_KEY",
			
			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.lorvara_facebook_web_release,
            platform = SDKPlatform.lorvara_facebook,

            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.sample-game.example",
            defaultIp = "203.0.113.10",

            port = 7301,

            bindPort = 7302,

            host = "https://cdn.sample-game.example/zszb/lorvara/release/en_us/web/" + LORVARA_VERSION + "/",

            payCallbackUrl = "http://account.sample-game.example:6005/ps/facebook.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/facebookTest.do",

            version = "1.5.5",
            bundleVersion = "1.5.5",

            platform_gameKey = "YOUR_GAME_KEY",


            other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.lorvara_kongregate_web_release,
            platform = SDKPlatform.lorvara_kongregate,
            channelLabel = SDKChannelLabel.CHANNEL_kongregate,

            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.sample-game.example",
            defaultIp = "203.0.113.10",

            port = 7305,

            bindPort = 7306,

            host = "https://cdn.sample-game.example/zszb/lorvara/release/en_us/webkgg/" + LORVARA_VERSION + "/",

            payCallbackUrl = "http://account.sample-game.example:6005/ps/kongregateUseItem.do",
            payCallbackUrlSandBox = string.Empty,

            version = "1.5.5",
            bundleVersion = "1.5.5",

            platform_gameKey = "YOUR_GAME_KEY",
        },
        //------lorvara 研发版本----------
        new PlatformData(){
            id = PlatformDataEnum.lorvara_facebook_android_develop,
            platform = SDKPlatform.lorvara_facebook,
            
            language = Language.EN_US,
            
            ip = "203.0.113.11",
            defaultIp = "203.0.113.11",
            
            port = 7303,
            bindPort = 7304,
            
            
            host = "https://cdn.sample-game.example/develop/zszb/lorvara/en_us/android/" + LORVARA_VERSION + "/",
            
            
            payCallbackUrl = "http://account.sample-game.example:6005/ps/googleplay.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/googleplay.do",
            
            version = "1.5.5",
            bundleVersion = "1.5.5",
            platform_gameKey = "YOUR_GAME_KEY",
			
			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.lorvara_facebook_ios_develop,
            platform = SDKPlatform.lorvara_facebook,
            
            language = Language.EN_US,
            
            ip = "203.0.113.11",
            defaultIp = "203.0.113.11",
            
            port = 7303,
            bindPort = 7304,
            
            host = "https://cdn.sample-game.example/develop/zszb/lorvara/en_us/ios/" + LORVARA_VERSION + "/",
            
            payCallbackUrl = "http://account.sample-game.example:6005/ps/appstore.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/appstoreSandbox.do",
            
            version = "1.5.5",
            bundleVersion = "1.5.5",
            platform_gameKey = "YOUR_GAME_KEY",
			
			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.lorvara_facebook_web_develop,
            platform = SDKPlatform.lorvara_facebook,

            language = Language.EN_US,

            ip = "203.0.113.11",
            defaultIp = "203.0.113.11",

            port = 7303,

            bindPort = 7304,

            host = "https://cdn.sample-game.example/develop/zszb/lorvara/en_us/web/" + LORVARA_VERSION + "/",

            payCallbackUrl = "http://account.sample-game.example:6005/ps/facebook.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/facebookTest.do",

            version = "1.5.5",
            bundleVersion = "1.5.5",

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.lorvara_kongregate_web_develop,
            platform = SDKPlatform.lorvara_kongregate,
            channelLabel = SDKChannelLabel.CHANNEL_kongregate,

            language = Language.EN_US,

            ip = "203.0.113.11",
            defaultIp = "203.0.113.11",

			port = 7303,

			bindPort = 7304,

            host = "http://203.0.113.12/develop/webkgg/" + LORVARA_VERSION + "/",

            payCallbackUrl = "http://203.0.113.11:6005/ps/kongregateUseItem/test.do",
            payCallbackUrlSandBox = string.Empty,

            version = "1.5.5",
            bundleVersion = "1.5.5",

            platform_gameKey = "YOUR_GAME_KEY",
        },
        //--------- lorvara 研发版本 end--------------
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_uc_android_release,
            platform = SDKPlatform.uc,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_uc/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_uc_dg_android_release,
            platform = SDKPlatform.uc_donggu,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",
            
            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_uc_donggu/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_lengjing_android_release,
            platform = SDKPlatform.jaltelin_lengjing,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_lengjing/",

            payCallbackUrl = "http://203.0.113.13:6005/ps/lenjing.do",
            payCallbackUrlSandBox = "http://203.0.113.12:6005/ps/lenjing.do",

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.jaltelin_4399_android_release,
            platform = SDKPlatform.jaltelin_4399,
            channelLabel = SDKChannelLabel.CHANNEL_4399,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_4399/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_muzhiwan_android_release,
            platform = SDKPlatform.jaltelin_muzhiwan,
            channelLabel = SDKChannelLabel.CHANNEL_muzhiwan,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_muzhiwan/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_leju_android_release,
            platform = SDKPlatform.jaltelin_leju,
            channelLabel = SDKChannelLabel.CHANNEL_leju,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_leju/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_pp_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_ppzhushou,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_pp/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_xy_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_xyyouxizhushou,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_xy/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_91_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_91,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_91/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },

		new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_aisi_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_aisi,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_aisi/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },

		new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_itools_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_itools,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_itools/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_kuaiyong_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_kuaiyong,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_kuaiyong/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_one_sdk_tongbutui_ios_release,
            platform = SDKPlatform.jaltelin_onesdk,
            channelLabel = SDKChannelLabel.CHANNEL_tongbutui,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_tongbutui/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_haima_ios_release,
            platform = SDKPlatform.jaltelin_haima,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_haima/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_vivo_android_release,
            platform = SDKPlatform.jaltelin_vivo,
            channelLabel = SDKChannelLabel.CHANNEL_vivo,

            language = Language.ZH_CN,

            ip = "203.0.113.12",
			defaultIp = "203.0.113.13",

			port = 7301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_vivo/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_fanyue_android_release,
            platform = SDKPlatform.jaltelin_fanyue,
            channelLabel = SDKChannelLabel.CHANNEL_fanyue,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
			defaultIp = "203.0.113.13",

			port = 10302,

			bindPort = 7304,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_fanyue/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.jaltelin_yxd_a422_android_release,
            platform = SDKPlatform.jaltelin_yxd_a422,
            channelLabel = SDKChannelLabel.CHANNEL_yxd_a422,

            language = Language.EN_US,

            ip = "203.0.113.12",
            defaultIp = "203.0.113.13",

            port = 7301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_yxd_a422/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.jaltelin_yxd_a423_android_release,
            platform = SDKPlatform.jaltelin_yxd_a423,
            channelLabel = SDKChannelLabel.CHANNEL_yxd_a423,

            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_yxd_a422/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.jaltelin_yxd_baidu_android_release,
            platform = SDKPlatform.jaltelin_yxd_baidu,
            channelLabel = SDKChannelLabel.CHANNEL_yxd_baidu,

            versionType = VersionType.release,

            language = Language.EN_US,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_yxd_a422/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_le8_ios_release,
            platform = SDKPlatform.jaltelin_le8,
            channelLabel = SDKChannelLabel.CHANNEL_le8,

            versionType = VersionType.release,

            language = Language.EN_US,

            isJailbreak = true,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

            port = 10301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/ios/" + JALTELIN_VERSION + "/jaltelin_le8/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.jaltelin_yxq_android_release,
            platform = SDKPlatform.jaltelin_yxq,
            channelLabel = SDKChannelLabel.CHANNEL_yxq,

            language = Language.ZH_CN,

            isJailbreak = true,
            ip = "203.0.113.12",
            defaultIp = "203.0.113.13",

            port = 7301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_yxq/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_qixiazi_android_release,
            platform = SDKPlatform.jaltelin_qixiazi,
            channelLabel = SDKChannelLabel.CHANNEL_qixiazi,

            language = Language.ZH_CN,

            isJailbreak = true,
            ip = "192.168.1.36",
            defaultIp = "203.0.113.13",

            port = 7301,

            bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_yxq/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_aiyouxi_android_release,
            platform = SDKPlatform.jaltelin_aiyouxi,
            channelLabel = SDKChannelLabel.CHANNEL_aiyouxi,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

			port = 10302,

			bindPort = 7304,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_aiyouxi/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		new PlatformData(){
            id = PlatformDataEnum.jaltelin_liantong_android_release,
            platform = SDKPlatform.jaltelin_liantong,
            channelLabel = SDKChannelLabel.CHANNEL_liantong,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "account.partner-one.example",
            defaultIp = "203.0.113.13",

			port = 10302,

			bindPort = 7304,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_liantong/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.dorvevia_qzone_web_release,
            platform = SDKPlatform.dorvevia_qzone,
            channelLabel = SDKChannelLabel.CHANNEL_qzone,

            versionType = VersionType.release,

            language = Language.ZH_CN,

            ip = "203.0.113.14",

            port = 7301,

            bindPort = 7302,

            defaultIp = "203.0.113.14",

            host = "http://203.0.113.14/melrorio/web/" + DORVEVIA_VERSION + "/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = DORVEVIA_VERSION,
            bundleVersion = DORVEVIA_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",
        },
        new PlatformData(){
            id = PlatformDataEnum.dorvevia_russia_web_develop,
            platform = SDKPlatform.dorvevia_russia_googleplay,

            language = Language.ZH_CN,

            ip = "192.168.1.87",
            defaultIp = "192.168.1.87",

			port = 7303,

			bindPort = 7304,


#if UNITY_ANDROID
            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/1.0.0/jaltelin_leju/",
            payCallbackUrl = "http://203.0.113.12:6005/ps2/getToken.do",
            payCallbackUrlSandBox = string.Empty,
#else 

            host = "http://ms.partner-three.example:6010/zszb/" + LORVARA_VERSION + "/",
            payCallbackUrl = "http://res.partner-two.example:6005/ps/googleplay/russia.do",
            payCallbackUrlSandBox = string.Empty,
#endif



            version = LORVARA_VERSION,
            bundleVersion = LORVARA_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.dorvevia_qzone_web_develop,
            platform = SDKPlatform.dorvevia_qzone,
            channelLabel = SDKChannelLabel.CHANNEL_qzone,

            language = Language.ZH_CN,

            ip = "203.0.113.14",

            port = 7301,

            bindPort = 7302,

            defaultIp = "192.168.1.215",

            host = "http://203.0.113.14/melrorio/web/" + DORVEVIA_VERSION + "/",

            payCallbackUrl = string.Empty,
            payCallbackUrlSandBox = string.Empty,

            version = LORVARA_VERSION,
            bundleVersion = LORVARA_VERSION,

            platform_gameKey = "YOUR_GAME_KEY"
        },
        new PlatformData(){
            id = PlatformDataEnum.dorvevia_russia_android_release,
            platform = SDKPlatform.dorvevia_russia_googleplay,
            
            versionType = VersionType.release,
            
            language = Language.RU_RU,
            
            ip = "account.partner-two.example",
            defaultIp = "203.0.113.15",
            
            port = 7303,
            bindPort = 7304,
            
            host = "https://cdn.sample-game.example/zszb/dorvevia/release/ru_ru/android/" + DORVEVIA_VERSION + "/",
            
            payCallbackUrl = "http://ms.partner-two.example:6005/ps/googleplay/russia.do",
            payCallbackUrlSandBox = string.Empty,
            
            version = DORVEVIA_VERSION,
            bundleVersion = DORVEVIA_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
			
			other=new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.dorvevia_russia_android_debug,
            platform = SDKPlatform.dorvevia_russia_googleplay,
            
            language = Language.RU_RU,
            
            ip = "203.0.113.15",
            defaultIp = "203.0.113.15",
            
            port = 7303,
            bindPort = 7304,
            
            host = "http://ms.partner-three.example:6010/zszb/" + DORVEVIA_VERSION + "/",
            
            payCallbackUrl = "http://res.partner-two.example:6005/ps/googleplay/russia.do",
            payCallbackUrlSandBox = string.Empty,
            
            version = DORVEVIA_VERSION,
            bundleVersion = DORVEVIA_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",
			
			other=new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.dorvevia_russia_ios_debug,
            platform = SDKPlatform.dorvevia_russia_appstore,

            language = Language.EN_US,

            ip = "192.168.1.215",
            defaultIp = "203.0.113.11",

			port = 7301,

			bindPort = 7302,


            host = "https://cdn.sample-game.example/develop/zszb/lorvara/en_us/ios/" + LORVARA_VERSION + "/",


            payCallbackUrl = "http://account.sample-game.example:6005/ps/appstore.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/appstoreSandbox.do",

            version = LORVARA_VERSION,
            bundleVersion = LORVARA_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.Debug_ZH_CN,
            platform = SDKPlatform.zalmerio,
			
			language = Language.ZH_CN,

            ip = "192.168.1.215",
			defaultIp = "192.168.1.215",

			port = 7301,

			bindPort = 7302,

            host = string.Empty,

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

			version = "1.2.0",
			bundleVersion = string.Empty,
			platform_gameKey="YOUR_GAME_KEY",
        },
		
        new PlatformData(){
            id = PlatformDataEnum.Debug_EN_US,
            platform = SDKPlatform.zalmerio,
			
			language = Language.EN_US,

            ip = "192.168.1.215",
			defaultIp = "192.168.1.215",

			port = 7301,

			bindPort = 7302,

            host = "http://192.168.1.215:6020/zszb/android/" + LORVARA_VERSION + "/",

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

			version = LORVARA_VERSION,
			bundleVersion = LORVARA_VERSION,
			platform_gameKey="YOUR_GAME_KEY",
        },

        new PlatformData(){
            id = PlatformDataEnum.Debug_lorvara,
            platform = SDKPlatform.zalmerio,

            language = Language.EN_US,

            ip = "203.0.113.11",
            defaultIp = "203.0.113.11",

            port = 7303,

            bindPort = 7304,


            host = "https://cdn.sample-game.example/develop/zszb/lorvara/en_us/android/" + LORVARA_VERSION + "/",


            payCallbackUrl = "http://account.sample-game.example:6005/ps/googleplay.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/googleplay.do",

            version = LORVARA_VERSION,
            bundleVersion = LORVARA_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },

        new PlatformData(){
            id = PlatformDataEnum.Debug_jaltelin,
            platform = SDKPlatform.jaltelin_onesdk,
			
			language = Language.ZH_CN,

            ip = "203.0.113.12",
			defaultIp = "203.0.113.12",

			port = 7301,

			bindPort = 7302,

            host = "http://resource.partner-one.example:6020/zszb/jaltelin/release/zh_cn/android/" + JALTELIN_VERSION + "/jaltelin_lengjing/",

            payCallbackUrl = "http://203.0.113.13:6005/ps/lenjing.do",
            payCallbackUrlSandBox = "http://203.0.113.12:6005/ps/lenjing.do",

			version = JALTELIN_VERSION_SERVER,
            bundleVersion = JALTELIN_VERSION,

			platform_gameKey="YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.Debug_dorvevia,
            platform = SDKPlatform.zalmerio,

            language = Language.RU_RU,

            ip = "203.0.113.12",
            defaultIp = "203.0.113.12",

            port = 7307,

            bindPort = 7308,

            host = "http://ms.partner-three.example:6010/zszb/1.0.0/",

            payCallbackUrl = "http://203.0.113.15:6005/ps/googleplay/russia.do",
            payCallbackUrlSandBox = string.Empty,

            version = DORVEVIA_VERSION,
            bundleVersion = DORVEVIA_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.Debug_dorvevia_lorvara,
            platform = SDKPlatform.zalmerio,

            language = Language.EN_US,

            ip = "203.0.113.16",
            defaultIp = "203.0.113.16",

            port = 7301,

            bindPort = 7302,

            host = "http://ms.partner-three.example:6010/zszb/1.0.0/",

            payCallbackUrl = "http://203.0.113.15:6005/ps/googleplay/russia.do",
            payCallbackUrlSandBox = string.Empty,

            version = DORVEVIA_VERSION,
            bundleVersion = DORVEVIA_VERSION,

            platform_gameKey = "YOUR_GAME_KEY",

            other=new PlatformDataOther[0],
        },

        //-----另外的渠道-----//

        new PlatformData(){
            id = PlatformDataEnum.Debug_fanyue,
            platform = SDKPlatform.jaltelin_fanyue,
            channelLabel = SDKChannelLabel.CHANNEL_fanyue,

			language = Language.ZH_CN,

            ip = "192.168.1.87",
			defaultIp = "192.168.1.87",

			port = 7301,

			bindPort = 7302,

            host = string.Empty,

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

			version = "1.0.0",
			bundleVersion = "1.0.0",
			platform_gameKey="YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
		
        new PlatformData(){
            id = PlatformDataEnum.Debug_youlu,
            platform = SDKPlatform.jaltelin_leju,
            channelLabel = SDKChannelLabel.CHANNEL_leju,
			
			language = Language.EN_US,

            ip = "192.168.1.215",
			defaultIp = "192.168.1.215",

			port = 7301,

			bindPort = 7302,

            host = string.Empty,

			payCallbackUrl = string.Empty,
			payCallbackUrlSandBox = string.Empty,

			version = "1.0.0",
			bundleVersion = "1.0.0",
			platform_gameKey="YOUR_GAME_KEY",

			other=new PlatformDataOther[0],
        },
        new PlatformData(){
            id = PlatformDataEnum.Debug_lorvara_guest,
            platform = SDKPlatform.lorvara_guest,

            language = Language.EN_US,

            ip = "192.168.1.87",
            defaultIp = "192.168.1.215",

            port = 7301,

            bindPort = 7302,

            host = "http://192.168.1.215:6020/zszb/android/" + LORVARA_VERSION + "/",

            payCallbackUrl = "http://account.sample-game.example:6005/ps/googleplay.do",
            payCallbackUrlSandBox = "http://203.0.113.11:6005/ps/googleplay.do",

            version = LORVARA_VERSION,
            bundleVersion = LORVARA_VERSION,
            platform_gameKey = "YOUR_GAME_KEY",

            other = new PlatformDataOther[0],
        },
	};

}
