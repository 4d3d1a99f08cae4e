/*
 * Reads shop purchase records from "shop.getItems" and writes each item's last buy time onto the
 * matching PlayerManager item. SetShopsData is static, so login can apply its own shop data with
 * it.
 */
using System.Collections;

public class GetAllItemsEvent : NSSnsEvent
{
    private string api_name = "shop.getItems";

    public GetAllItemsEvent():base()
    {

    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    //JSONデータセット
    public void setData()
    {
        addJsonData("api_name", api_name);
    }

    //JSONデータ取得
    public void getData()
    {
        SetShopsData(RecvData);
    }

    // also the login's getShops: the last buy time of each limited item
    public static void SetShopsData(Hashtable RecvData)
    {
        // Every item is reset to 0 first, even when ret is false. Items missing from the reply
        // therefore end at 0.
        for (int i = 0; i < PlayerManager.instance.items.Count; i++)
        {
            PlayerManager.instance.items[i].lastBuyTime = 0;
        }
        if ((bool)RecvData["ret"])
        {

            ArrayList recvItems = RecvData["items"] as ArrayList;

            for (int i = 0; i < recvItems.Count; i++)
            {

                Hashtable item = recvItems[i] as Hashtable;
                int objID = System.Convert.ToInt32(item["shop_code"]);
                // Matches shop_code against objectID by linear search and stops at the first
                // match. A code with no match is ignored. For example, shop_code 12 with
                // last_buy_time 500 sets 500 on the item whose objectID is 12.
                for (int j = 0; j < PlayerManager.instance.items.Count; j++)
                {
                    if ((int)PlayerManager.instance.items[j].objectID == objID)
                    {
                        PlayerManager.instance.items[j].lastBuyTime = System.Convert.ToInt32(item["last_buy_time"]);
                        break;
                    }
                }
            }
        }
    }
}
