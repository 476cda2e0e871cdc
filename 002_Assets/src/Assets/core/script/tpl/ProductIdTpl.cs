/*
 * ScriptableObject asset mapping each shopId to product id strings, with one field per store
 * target.
 */
using UnityEngine;
using System;

public class ProductIdTpl : ScriptableObject
{
    public ProductIdTplItem[] tpls;
}

[Serializable]
public class ProductIdTplItem
{
    public int shopId;
    public string lorvara_appstore;
    public string lorvara_googleplay;
    public string lorvara_web;
    public string jaltelin_appstore;
}
