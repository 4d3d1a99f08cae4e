/*
 * One gift slot on the lottery ring. Create instantiates the prefab, keeps the gift, and builds an
 * item view for Item gifts or a resource view for every other type under rootRes. UIRefresh then
 * redraws whichever view was built.
 */
using UnityEngine;

public class UILotteryRef : MonoBehaviour {

    public Transform rootRes;
    public LotteryAssets.Gift mGift;

    private UIItemRef mUiItem;
    private UIResRef mUiRes;

    public static UILotteryRef Create(LotteryAssets.Gift gift)
    {
        UILotteryRef itemRef = null;
        itemRef = Instantiate<UILotteryRef>(PrefabAssets.Instance.prefabUILotteryRef);
        itemRef.mGift = gift;

        if (gift.res == LotteryAssets.ResType.Item)
        {
            itemRef.mUiItem = UIItemRef.Create(gift.item_code, gift.level, gift.stack);
            // Item views in a slot have dragging and scaling turned off.
            itemRef.mUiItem.useDrag = false;
            itemRef.mUiItem.useScale = false;
            itemRef.mUiItem.transform.parent = itemRef.rootRes;
        }
        else
        {
            itemRef.mUiRes = UIResRef.Create(gift.res, gift.stack);
            itemRef.mUiRes.transform.parent = itemRef.rootRes;
        }

        return itemRef;
    }

    public void UIRefresh()
    {
        if(null != mUiItem)
        {
            mUiItem.refresh();
        }
        if (null != mUiRes)
        {
            mUiRes.refresh();
        }
    }
}
