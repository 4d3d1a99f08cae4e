/*
 * Popup listing the price items of a VIP pack. open shows the panel and then fills it. updateInfo
 * builds one text entry for each known item type, then resizes the box collider to fit the
 * rendered text.
 */
using UnityEngine;
using Conf;

public class VipPackIntroPanel : CocUIBase
{
	public UILabelEx label_title;

	public Transform trans_iconParent;

	public UILabelEx label_info;

    public BoxCollider trans_collider;


	const int INFO_GAP = 10;
	// Use this for initialization
	void Start ()
	{
	}

	public void updateInfo(int level, VipSinglePackPredefine predefine)
	{
		string info = string.Empty;
		// Each diamond, food, gold or horn item adds "label : count" followed by a blank line, for
		// example a gold item of 500 adds the gold label, " : 500" and two newlines; other types
		// add nothing.
		foreach (VipSinglePackItem item in predefine.list_price)
		{
			switch (item.type)
			{
			case Enum_Vip_Pack_ItemType.Diamond:
				{
						info += Conf.LangMappingKeys.VIP_PACK_GEM + " : " 
							+ item.count + "\n\n";
				}
				break;
			case Enum_Vip_Pack_ItemType.Food:
				{
					info += Conf.LangMappingKeys.VIP_PACK_FOOD + " : " 
						+ item.count + "\n\n";
				}
				break;
			case Enum_Vip_Pack_ItemType.Gold:
				{
					info += Conf.LangMappingKeys.VIP_PACK_GOLD + " : " 
						+ item.count + "\n\n";
				}
				break;
			case Enum_Vip_Pack_ItemType.Horn:
				{
					info += Conf.LangMappingKeys.VIP_PACK_WHORN + " : " 
						+ item.count + "\n\n";
				}
				break;
			}
			
		}
		
 
		label_info.text = info;

        // The collider matches the text's size and is centered half a width right and half a
        // height down, so it spans from the label's origin rightward and downward.
        trans_collider.size = new Vector3(label_info.relativeSize.x, label_info.relativeSize.y);
        trans_collider.center = new Vector3(label_info.relativeSize.x / 2, label_info.relativeSize.y * -0.5f);
	}



    public void close()
    {
        Close(false);
    }


	public void open( int level, VipSinglePackPredefine predefine)
	{
		Open(true);
		updateInfo(level, predefine);
	}
	
}
