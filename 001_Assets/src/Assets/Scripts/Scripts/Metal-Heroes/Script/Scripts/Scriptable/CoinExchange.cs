/*
 * Asset table of coin exchange rows with diamond, coin, critPossible and vip values.
 */
using UnityEngine;
using Basic;

public class CoinExchange : ScriptableObject
{
    public CoinExchangeItem[] tpls;
}

[System.Serializable]
public class CoinExchangeItem
{
    public int id;

    public int diamond;

    public int coin;

    public string critPossible;

    public int vip;
}
