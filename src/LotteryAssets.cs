/*
 * What a lottery machine can drop: a gift is either an item (code, level and stack) or an amount
 * of a resource, told apart by its res kind, and carries the uid the server names it by.
 */
public class LotteryAssets
{
    public enum ResType
    {
        Item,
        Gold,
        Food,
        Iron,
        Gem
    }

    public class Gift
    {
        public int uid;
        public ResType res = ResType.Item;
        public string item_code = string.Empty;
        public int level;
        public int stack;
    }
}
