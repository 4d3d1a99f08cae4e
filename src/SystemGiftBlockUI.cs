/*
 * Shows one resource gift in a gift grid: an icon chosen by gift id, plus the count.
 */
using UnityEngine;

public class SystemGiftBlockUI : MonoBehaviour {

	public UISprite  m_GiftIcon;

	public UILabel m_GiftCount;

	public void Init(WOEObjectID giftId, int giftCount)
	{
		// 400 ~ 403 for gift not item
		if ((int)giftId >= 400 && (int)giftId <= 403)
		{
			// An id in the range that matches none of the cases gets an empty sprite name; ids
			// outside the range keep the prefab's icon.
			string icon = string.Empty;
			switch (giftId)
			{
			case WOEObjectID.GID_GOLD:
				icon = "IconGold";
				break;
			case WOEObjectID.GID_FOOD:
				icon = "IconFood";
				break;
			case WOEObjectID.GID_DIAMOND:
				icon = "IconDiamond";
				break;
			case WOEObjectID.GID_IRON:
				icon = "IconIron";
				break;
			}
			m_GiftIcon.spriteName = icon;
			m_GiftIcon.MakePixelPerfect();
		}
		
		m_GiftCount.text = giftCount.ToString();
	}

	// after instance add depth
	public void AddDepth(int depth)
	{
		// Raises the depth of every active UISprite on this object and its children by the given
		// offset.
		UISprite[] sprites = GetComponentsInChildren<UISprite>();
		foreach (UISprite item in sprites)
		{
			item.depth += depth;
		}
	}


}
