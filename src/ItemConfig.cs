/*
 * The row every item config table shares: the item's code, quality, texts, icon and stack size,
 * and the Inv.Item class an item of this config is built as (ItemType). ParsedCustomJsonArray
 * turns a column that holds a JSON array into a list of T; text that is not a JSON array gives an
 * empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ItemConfig
{
    public string item_code = string.Empty;
    public EConfig.QType quality = EConfig.QType.white;
    public string name = string.Empty;
    public string desc = string.Empty;
    public string sprite = string.Empty;
    public CryptoIntVar max_stack = 1;

    public virtual Type ItemType
    {
        get
        {
            return typeof(Inv.Item);
        }
    }

    protected List<T> ParsedCustomJsonArray<T>(string jsonStr)
    {
        ArrayList srcArr = SgJson.RuntimeJSON.jsonDecode(jsonStr) as ArrayList;
        if (srcArr == null)
        {
            return new List<T>();
        }
        return SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<T>>(srcArr);
    }
}
