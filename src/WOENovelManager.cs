/*
 * Counts shop entries marked novel (m_Novel above 0) and shows them as numbers on the shop novel
 * tree: leaf 0 for treasures, leaf 1 for shields and enabled gifts. Clearing a leaf stores a
 * per-player PlayerPrefs flag, and a later Start then skips counting that leaf. UI refreshes are
 * deferred to the next Update through bRefreshNow.
 */
using UnityEngine;

public class WOENovelManager : MonoBehaviour
{
    public NovelTreeUI shopNovelUI;
    bool bRefreshNow = false;

    int nvTreasure;
    int nvGift;

	void Start () {
        // Keys are prefixed with the player GUID so flags are per player. A missing key reads as
        // 0, which means the leaf is counted.
        nvTreasure = PlayerPrefs.GetInt(PlayerManager.instance.Player.GUID + "nvTreasure");
        nvGift = PlayerPrefs.GetInt(PlayerManager.instance.Player.GUID + "nvGift");

        CalculateNovels();
        // The tree's total is taken only after the leaf numbers are filled in.
        shopNovelUI.number = shopNovelUI.LeafNumber;

        this.bRefreshNow = true;
	}
    void Update()
    {
        if( this.bRefreshNow )
        {
            this.bRefreshNow = false;
            this.shopNovelUI.RefreshUI();
        }
    }

    void CalculateNovels() {

        int n = 0;

        if (shopNovelUI.leaves.Length < 1 )
            return;

        n = 0;    
        if (nvTreasure <= 0)
        {
            foreach (Conf.TreasureConf conf in Conf.BaseConf<Conf.ShopItemConfManager>.Instance.cnf_treasures)
            {
                if (conf.m_Novel > 0)
                    n++;
            }
            shopNovelUI.leaves[0].number = n;
            // The clear handler is hooked up only when counting happened, that is, when the flag
            // was not yet set.
            shopNovelUI.leaves[0].evtNumberChanged = ClearTreasureNovel;
        }

        if (shopNovelUI.leaves.Length < 2 )
            return;

        n = 0;
        if (nvGift <= 0) {
            foreach (Conf.ShieldConf conf in Conf.BaseConf<Conf.ShopItemConfManager>.Instance.cnf_shields)
            {
                if (conf.m_Novel > 0)
                    n++;
            }
            foreach (Conf.ItemGiftConf conf in Conf.BaseConf<Conf.ShopItemConfManager>.Instance.cnf_gifts)
            {
                // Gifts with enable at or below 0 are ignored; shields have no such check.
                if (conf.enable <= 0)
                    continue;
                if (conf.m_Novel > 0)
                    n++;
            }
            shopNovelUI.leaves[1].number = n;
            shopNovelUI.leaves[1].evtNumberChanged = ClearGiftNovel;
        }
    }


    public void ClearTreasureNovel()
    {
        if (shopNovelUI.leaves == null || shopNovelUI.leaves.Length < 1)
            return;

        shopNovelUI.leaves[0].number = 0;
        shopNovelUI.number = shopNovelUI.LeafNumber;
        bRefreshNow = true;

        // Storing 1 makes the next Start read nvTreasure above 0 and leave leaf 0 uncounted.
        PlayerPrefs.SetInt(PlayerManager.instance.Player.GUID + "nvTreasure", 1);
    }

    public void ClearGiftNovel()
    {
        if (shopNovelUI.leaves == null || shopNovelUI.leaves.Length < 2)
            return;

        shopNovelUI.leaves[1].number = 0;
        shopNovelUI.number = shopNovelUI.LeafNumber;
        bRefreshNow = true;

        PlayerPrefs.SetInt(PlayerManager.instance.Player.GUID + "nvGift", 1);
    }
}
