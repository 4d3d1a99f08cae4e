/*
 * An item, and how many of it, that decomposing an equipment item gives back.
 */
public class Item_BreakdownConfig
{
    public string item_code = string.Empty;
    public CryptoIntVar number = 0;
}
