/*
 * One item a gift config hands out (GiftConf.target_items).
 */
public class LootConfig
{
    public string item_code = string.Empty;
}
