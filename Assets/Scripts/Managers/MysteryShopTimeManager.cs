/*
 * Stores the start times of three timed shops from 15514 replies and decides whether each is open
 * now. Init registers the listener once, and Clear removes it and resets the times and flags. Each
 * reply sets a Find flag when a shop's start time moves later than a known nonzero one, then
 * replaces the stored times and raises UPDATE_SUPER_SHOP_TIME.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The hidden shops' open times (15514); a shop found (newly opened) while fighting is shown after the fight.
public class MysteryShopTimeManager
{
    public const string UPDATE_SUPER_SHOP_TIME = "UPDATE_SUPER_SHOP_TIME";
    /// <summary>
    /// Used when the params table gives no positive super_shop_open_time.
    /// </summary>
    private const int DEFAULT_OPEN_SECONDS = 3600;

    private static MysteryShopTimeManager _instance = new MysteryShopTimeManager();
    public static MysteryShopTimeManager Instance { get { return _instance; } }

    public bool FindMysteryShop;
    public bool FindBlackShop;
    public bool FindInterstellarLottery;
    private RequestShopTime _time = new RequestShopTime();
    private bool _inited;

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<RequestShopTime>>(15514, _OnShopTime);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<RequestShopTime>>(15514, _OnShopTime);
        _inited = false;
        _time = new RequestShopTime();
        FindMysteryShop = FindBlackShop = FindInterstellarLottery = false;
    }

    // the time the shop opened (0: not open)
    public int GetShowTime(ShopCommodity.ShopType type)
    {
        // Shop types outside the three kinds map to 0 and so report no start time.
        switch (_Kind(type))
        {
            case 1: return _time.mysteryShopStartTime;
            case 2: return _time.blackShopStartTime;
            case 3: return _time.interstellarLotteryStartTime;
            default: return 0;
        }
    }

    public bool IsCanOpenShop(ShopCommodity.ShopType type)
    {
        int start = GetShowTime(type);
        // A start of zero or less means the shop is not open at all.
        if (start <= 0) return false;
        int open = TPLManager.instance.GetParamsIntValueByFlag("super_shop_open_time");
        int now = TimeManager.instance.systemTime;
        // The window is half open. With start 1000 and no configured length, the shop is open for
        // now from 1000 up to 4599 and closed at 4600.
        return now >= start && now < start + (open > 0 ? open : DEFAULT_OPEN_SECONDS);
    }

    private static int _Kind(ShopCommodity.ShopType type)
    {
        switch (type)
        {
            case ShopCommodity.ShopType.Mystery: return 1;
            case ShopCommodity.ShopType.Black: return 2;
            case ShopCommodity.ShopType.Interstellar: return 3;
            default: return 0;
        }
    }

    private void _OnShopTime(int errCode, RequestShopTime down = null)
    {
        if (errCode != 0 || down == null) return;
        // The first reply after Clear only records times, because a zero old time never sets a
        // flag. The flags only accumulate through |=, and nothing here resets them except Clear.
        FindMysteryShop |= down.mysteryShopStartTime > _time.mysteryShopStartTime && _time.mysteryShopStartTime != 0;
        FindBlackShop |= down.blackShopStartTime > _time.blackShopStartTime && _time.blackShopStartTime != 0;
        FindInterstellarLottery |= down.interstellarLotteryStartTime > _time.interstellarLotteryStartTime && _time.interstellarLotteryStartTime != 0;
        _time = down;
        EventManager.instance.DispatchEvent(this, UPDATE_SUPER_SHOP_TIME);
    }
}
