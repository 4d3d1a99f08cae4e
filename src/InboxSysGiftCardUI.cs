/*
 * Builds an inbox card for a system gift mail and handles claiming it. Init fills a grid with one
 * block per resource gift and one temporary item view per item. It then sizes the background, the
 * bottom bar and the drag collider from the message height, and writes the local send time.
 * OnAcceptClick checks bag space, hero count and iron capacity before asking GuildManager to read
 * the mail. An iron overflow instead opens a confirm dialog, and a yes answer there, via
 * ConfirmAcceptGifts, sends the same request.
 */
using UnityEngine;

using System;

public class InboxSysGiftCardUI : InboxCardUI {

	public UICenterGrid m_ItemGrid;

	public UILabel m_Message;

	public UILabel m_Time;

	public SystemGiftBlockUI m_GiftBlockPrefab;

	public Transform BottomPart;

	public Transform bgSP;

	private EmpireAndRankUI mMessageReceiver;

	public void Init(EmpireAndRankUI root, WOEMailData.SystemGift data)
	{
		mMessageReceiver = root;
		mMailData = data;

		Transform gridTf = m_ItemGrid.transform;

		// gift
		if (data.GiftId != null)
		{
			// GiftId and GiftCount are read as parallel arrays: the count for GiftId[i] is
			// GiftCount[i].
			for (int i = 0; i != data.GiftId.Length; i++)
			{
				SystemGiftBlockUI block = CocUIUtility.CreateInstance(m_GiftBlockPrefab, gridTf);
				block.Init(data.GiftId[i], (int)data.GiftCount[i]);
			}
		}

		// item
		if (data.Items != null)
		{
			GameObject parentGo = gridTf.gameObject;
			for (int i = 0; i != data.Items.Length; ++i)
			{
				UIItemRef itemRef = ItemDataManager.Instance.createTemporaryUIItemRef(data.Items[i], parentGo, null);
				if (null != itemRef)
				{
					Transform itRT = itemRef.transform;
					Vector3 itLocalPos = itRT.localPosition;
					itLocalPos.z = -10;
					itRT.localPosition = itLocalPos;
					itemRef.refresh(0);
				}
			}
		}

		// Repositions only after every gift block and item view has been parented, so the grid
		// lays out the full set at once.
		m_ItemGrid.Reposition();

		m_Message.text = data.Message;
		// Card height is the message label's distance from the top plus its rendered height, plus
		// half a grid cell. For example, a label at y = -40 with scale y 20 and relativeSize.y 3
		// gives 40 + 60 = 100, and a cellHeight of 80 makes it 140, so the bottom part lands at y
		// = -70.
		height = Mathf.Abs(m_Message.transform.localPosition.y) + Mathf.Abs(m_Message.transform.localScale.y) * m_Message.relativeSize.y;
		height += m_ItemGrid.cellHeight / 2f;
		Vector3 cscale = bgSP.localScale;
		cscale.y = height;
		bgSP.localScale = cscale;

		Vector3 cpos = BottomPart.localPosition;
		cpos.y = -(height / 2f);
		BottomPart.localPosition = cpos;

		DateTime BeginTime = new DateTime(1970, 1,1);
		// TimeStamp is taken as seconds since the BeginTime epoch; multiplying by 10,000,000 turns
		// it into 100-nanosecond ticks, so TimeStamp 60 is one minute past the epoch. The DateTime
		// has unspecified kind, which ToLocalTime treats as UTC.
		DateTime accountTime = new DateTime(data.TimeStamp * 10000000 + BeginTime.Ticks);
		string timeStr = accountTime.ToLocalTime().ToShortDateString() + " " + accountTime.ToLocalTime().ToShortTimeString();
		m_Time.text = timeStr;

		// Hooks the card to the draggable panel two levels up so drags on it scroll the list. The
		// collider is then resized to the computed height so the whole card catches drags.
		GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.parent.GetComponent<UIDraggablePanel>();
		// reset box collider for drag
		BoxCollider bc = GetComponent<BoxCollider>();
		Vector3 bcSize = bc.size;
		bcSize.y = height;
		bc.size = bcSize;
	}

	void OnAcceptClick()
	{
		int itemCells = 0;
		WOEMailData.SystemGift systemGift = null;
		ItemDataManager itemDataManager = null;
		systemGift = mMailData as WOEMailData.SystemGift;
		// The bag-space and hero checks run only when the mail carries items; a mail with only
		// resource gifts goes straight to the iron check.
		if (systemGift.Items != null && systemGift.Items.Length > 0)
		{
			itemDataManager = UISingletonManager.Instance.Singleton<ItemDataManager>();
			itemCells = GetReqItemCells(systemGift);

			// Compares the cells the items need (see GetReqItemCells) with the bag's free cells
			// and stops with a bag-full hint if they don't fit.
			if (itemCells > itemDataManager.EmptyCellNumber)
			{
				DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_BagFullHint);
				return;
			}

			if (PlayerManager.instance.Player.heroDict.Count <= 0)
			{
				DalteRen.instance.dialogUI.InitSimple(Conf.LangMappingKeys.ITEM_NoHeroHint);
				return;
			}
		}

		PlayerData player = PlayerManager.instance.Player;
		int iron = GetGiftNumber(systemGift, WOEObjectID.GID_IRON);
		int curIron = player.GetIron();
		int maxIron = player.GetIronMax();
		// Only iron is checked for overflow. With 900 held, 200 gifted and a cap of 1000, the
		// player must confirm first.
		if (iron > 0 && curIron + iron > maxIron)
		{
			DalteRen.instance.dialogUI.InitComplex(ConfirmAcceptGifts, Conf.LangMappingKeys.WM_IronOverflow);
			return;
		}

		GuildManager.instance.ReadGiftMail(mMailData.MailId);
	}

	void ConfirmAcceptGifts(bool bResult)
	{
		if (!bResult) return;
		GuildManager.instance.ReadGiftMail(mMailData.MailId);
	}
    
	int GetReqItemCells(WOEMailData.SystemGift data)
	{
		int res = 0;
		if (data.Items != null)
		{
			foreach (Inv.Item item in data.Items)
			{
				// Ceiling division: a stackable item needs stack / max_stack cells rounded up, so
				// 25 units with max_stack 10 give (25 + 9) / 10 = 3 cells. Non-stackable items
				// take one cell per unit.
				if (item.ItCf.max_stack > 1)
				{
					res += (item.stack + item.ItCf.max_stack - 1) / item.ItCf.max_stack;
				}
				else
				{
					res += item.stack;
				}
			}
		}
		return res;
	}

	private void onBagFullConfirm(bool bConfirm)
	{
		if (true == bConfirm)
		{
			GuildManager.instance.ReadGiftMail(mMailData.MailId);
		}
	}
	void noHeroConfirm(bool bConfirm)
	{
		
	}

    void OnDrag()
    {
        // Dragging the card closes any popup open on the root UI.
        mMessageReceiver.SendMessage("HidePopup");
    }
	int GetGiftNumber(WOEMailData.SystemGift data, WOEObjectID type)
	{
		int num = 0;
		// Returns the count of the first gift entry matching type, or 0 when GiftId is null or has
		// no match.
		if (data.GiftId == null)
			return 0;
		for (num = 0; num < data.GiftId.Length; ++num)
		{
			if (type == data.GiftId[num])
				return (int)data.GiftCount[num];
		}
		return 0;
	}
}
