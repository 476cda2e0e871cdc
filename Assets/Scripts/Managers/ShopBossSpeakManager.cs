using System;
using System.Collections.Generic;
using Basic.Managers;
using UnityEngine;

// What the shop keeper says (shop boss speak table), by shop and occasion.
public class ShopBossSpeakManager
{
    public enum SpeakType
    {
        NORMAL = 1,
        SELL_OUT = 2,
    }

    private static ShopBossSpeakManager _instance = new ShopBossSpeakManager();
    public static ShopBossSpeakManager Instance { get { return _instance; } }

    private ShopBossSpeakTplItem[] _items = new ShopBossSpeakTplItem[0];

    public void Init()
    {
        _items = TPLManager.instance.shopBossSpeakTplItems ?? new ShopBossSpeakTplItem[0];
    }

    // a random line for the shop and occasion; none when asked to keep quiet
    public string GetSpeak(Enum shopType, SpeakType speakType, bool ignoreSpeak = false)
    {
        if (ignoreSpeak) return string.Empty;
        int shop = Convert.ToInt32(shopType);
        var lines = Array.FindAll(_items, s => s.shop_type == shop && s.speak_type == (int)speakType);
        if (lines.Length == 0) lines = Array.FindAll(_items, s => s.speak_type == (int)speakType);
        return lines.Length == 0 ? string.Empty : lines[UnityEngine.Random.Range(0, lines.Length)].speak;
    }
}
