/*
 * Pop-up list of actions on a chat message, such as visiting, blocking, inviting or reporting its
 * sender. init first asks checkIsSame whether to close the menu instead. Otherwise GetDataInfo
 * records the sender and message, picks buttons by the message's type code, builds one
 * NewChatSelect per action under the PrefabRoot grid and sizes both backgrounds. Each button's
 * CLICK event returns to onSelectClickHandler, which runs the action and mostly ends with Clear.
 * SetBackGroud keeps one of the two backgrounds and places the grid by this panel's local y.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopNewChatSelect : MonoBehaviour
{

	public enum SelectType
	{
		None,
		[EnumExAttribute("IET_VIEW")]			VisitGuild,					//查看公会//查看家园
		[EnumExAttribute("IET_VISIT")]			VisitPlayer,				//拜访玩家
		[EnumExAttribute("IET_PROVOKE_PALYER")]	Provoke,					//向他挑衅
		[EnumExAttribute("IET_SHIELD")]			Shield,						//屏蔽玩家
		[EnumExAttribute("IET_INVITE")]			Invite,						//邀请加入
		[EnumExAttribute("IET_TAB_JOINEMPIRE")]	Join,						//加入公会
		[EnumExAttribute("IET_IMPEACH")]		Jmpeach,					//弹劾玩家
		[EnumExAttribute("RP_RedPacket")]		RedPacket					//发送红包
	} 

	public NewChatSelect SelectPrefab;
	public UIGrid PrefabRoot;
	public Transform ClearRoot;
	public Transform BackGroud;
	public Transform OverBackGroud;

	/// <summary>
	/// Null whenever no buttons exist: clearList resets it, and GetDataInfo makes a new list before
	/// any createPrefab call, which adds to it.
	/// </summary>
	List<NewChatSelect> listSelects;
	
	private string PlayerUID;
	private string Name;
	private string MessageID;
	private string Message;
	private GuildInfoData guildData;

	public void init(protocol.s2c.Scmd30010.NewGeneralMessage data, Vector3 pos, float screenHeight )
	{
		guildData = null;

		// A true result closes the menu instead of opening it. Because checkIsSame clears a
		// repeated message ID, passing the same message to init again alternates between closing
		// and opening.
		if (checkIsSame(data))
		{
			clearList();
			BackGroud.gameObject.SetActive(false);
			OverBackGroud.gameObject.SetActive(false);
			return;
		}

		GetDataInfo(data);

		BackGroud.gameObject.SetActive(true);
		OverBackGroud.gameObject.SetActive(true);

	}

	public void SetBackGroud()
	{
		if (listSelects == null || listSelects.Count == 0)
		{
			BackGroud.gameObject.SetActive(false);
			OverBackGroud.gameObject.SetActive(false);
			return;
		}

		Vector3 posLocal = PrefabRoot.transform.localPosition;
		// Below local y -420 only OverBackGroud stays, and the grid moves up by (count - 1) cells
		// less 10: 3 buttons with cellHeight 40 put it at y 70, and 1 button at y -10. Otherwise
		// only BackGroud stays and the grid sits at y 0.
		if (transform.localPosition.y < -420)
		{
			BackGroud.gameObject.SetActive(false);

			float cellHeight = PrefabRoot.cellHeight;

			int count = 0;
			if (listSelects != null && listSelects.Count - 1 > 0)
			{
				count = listSelects.Count - 1;
			}

			posLocal.y = cellHeight * count - 10;
			PrefabRoot.transform.localPosition = posLocal;
		}
		else
		{
			OverBackGroud.gameObject.SetActive(false);

			posLocal.y = 0;
			PrefabRoot.transform.localPosition = posLocal;
		}
	}

	public void Clear()
	{
		clearList();

		PlayerUID = string.Empty;
		Name = string.Empty;
		MessageID = string.Empty;
		Message = string.Empty;
		BackGroud.gameObject.SetActive(false);
		OverBackGroud.gameObject.SetActive(false);
	}

	private void GetDataInfo(protocol.s2c.Scmd30010.NewGeneralMessage data)
	{
		clearList();
		guildData = null;

		listSelects = new List<NewChatSelect>();

		//消息发送者信息
		PlayerUID = data.player_info.uid;
		Name = data.player_info.nickname;
		
		//消息内容
		//此ID为本条消息ID，点击举报时，将此ID作为正在举报消息
		MessageID = data.id;
        
		// Codes 101 and 102 both go to setInviteType, which branches on the code again. Any other
		// code leaves listSelects null and returns before the grid is repositioned and the
		// backgrounds are resized.
		switch(data.type)
		{
		//公会的聊天内容
		case 4:
			{
				setGuildType(data as protocol.s2c.Scmd30010.NewGuildMessage);
			}
			break;
		//公会的聊天通知
		case 3:
			{
				setGuildNotifyType(data as protocol.s2c.Scmd30010.NewGuildNotifyMessage);
			}
			break;
		//世界
		case 7:
			{
				setWorldType(data as protocol.s2c.Scmd30010.NewWorldMessage);
			}
			break;
		//私聊，判断是否为申请
		case 102:
			{
				setInviteType(data as protocol.s2c.Scmd30010.NewInviteMessage);
			}
			break;
		//申请
		case 101:
			{
				setInviteType(data as protocol.s2c.Scmd30010.NewInviteMessage);
			}
			break;
		default:
			{
				clearList();
			}
			return;
		}
		
		PrefabRoot.repositionNow = true;
		PrefabRoot.Reposition();

		float cellHeight = PrefabRoot.cellHeight;

		// Example: 3 buttons at cellHeight 40 scale both backgrounds to a y of 150.
		float localY = cellHeight * listSelects.Count + 30;

		Vector3 localScale = BackGroud.localScale;
		localScale.y = localY;
		BackGroud.localScale = localScale;
		OverBackGroud.localScale = localScale;
    }

	void setGuildType(protocol.s2c.Scmd30010.NewGuildMessage data)
	{
		Message = data.message_body.message;

		//用户信息
		createPrefab(SelectType.VisitPlayer);
        createPrefab(SelectType.Shield);
		createPrefab(SelectType.Jmpeach);
    }

	void setGuildNotifyType(protocol.s2c.Scmd30010.NewGuildNotifyMessage data)
	{
		Message = string.Empty;

		createPrefab(SelectType.VisitPlayer);
		createPrefab(SelectType.Shield);
	}

	void setWorldType(protocol.s2c.Scmd30010.NewWorldMessage data)
	{
		Message = data.message_body.message;

		// A BannerId of -1 taken from union_flag adds Invite next to VisitPlayer when the player
		// has invite permission. Any other value adds VisitGuild, unless the sender's upper-cased
		// guild ID equals this player's under a case-sensitive compare.
		setGuildData(data);

		//拜访  或  邀请
		if (guildData.BannerId == -1)
		{
			if (CocUIUtility.HasPermissionOfInvited)
			{
				createPrefab(SelectType.VisitPlayer);
				createPrefab(SelectType.Invite);
			}
			else
			{
				createPrefab(SelectType.VisitPlayer);
			}
		}
		else
		{
			createPrefab(SelectType.VisitPlayer);

			string guildID = guildData.GuildID.ToUpper();
			if (!string.Equals(PlayerManager.instance.Player.GuildInfo.GuildID, guildID))
			{
				createPrefab(SelectType.VisitGuild);
			}
		}

		createPrefab(SelectType.Shield);
		createPrefab(SelectType.Jmpeach);
    }

	void setInviteType(protocol.s2c.Scmd30010.NewInviteMessage data)
	{
		Message = data.message_body.message;

		setGuildData(data);

		//邀请加入
		if (data.type == 101)
		{
			// An invitation always offers VisitGuild. It offers Join only to a player without a
			// guild, and only while the castle data reports isComplete; otherwise a red tip is
			// pushed instead of Join.
			createPrefab(SelectType.VisitGuild);

			GuildCastleData castleData = WOECamera.instance.buildSceneManager.empireCastle.BuildingData as GuildCastleData;
			if (!PlayerManager.instance.Player.GuildInfo.HasGuild)
			{
				//王城重建阶段屏蔽加入联盟
				if (castleData.isComplete)
				{
					createPrefab(SelectType.Join);
				}
				else
				{
					DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_REPIRECASTLE, Color.red, 2f);
				}
			}
		}
		//申请
		else if (data.type == 102)
		{
			createPrefab(SelectType.VisitPlayer);

			if (CocUIUtility.HasPermissionOfInvited)
			{
				createPrefab(SelectType.Invite);
			}
		}
	}

	void setGuildData(protocol.s2c.Scmd30010.NewGeneralMessage data)
	{
		guildData = new GuildInfoData();

		protocol.s2c.Scmd30010.NewMsgUnionInfo brief = data.union_info;

		guildData.GuildID = brief.union_id;
		guildData.GuildName = brief.union_name;
		guildData.BannerId = brief.union_flag;
	}

	void createPrefab(SelectType type)
	{
		NewChatSelect select = null;
		select = Instantiate(SelectPrefab);
		
		select.init(type);
		select.AddEventListener(NewChatSelectEvent.CLICK, onSelectClickHandler);

		select.transform.SetParent(PrefabRoot.transform);
		select.transform.localScale = Vector3.one;
		select.transform.localPosition = Vector3.zero;

		listSelects.Add(select);
	}

	/// <summary>
	/// Returns true, meaning close rather than show, in three cases: an invite or application whose
	/// upper-cased guild ID equals this player's, a message sent by this player, or the same ID as
	/// the last message shown. Only the last case clears MessageID, so the next call with that
	/// message opens the menu again.
	/// </summary>
	private bool checkIsSame(protocol.s2c.Scmd30010.NewGeneralMessage data)
	{
		string playerUID = data.player_info.uid;
		string messageID = data.id;

		bool isFlag = false;

		//若是邀请加入，按公会ID判断
		if (data.type == 102 || data.type == 101)
		{
			string guildID = data.union_info.union_id.ToUpper();
			if (string.Equals(guildID, PlayerManager.instance.Player.GuildInfo.GuildID))
			{
				isFlag = true;
			}
		}

		//同一个玩家发的为同一个，不重复刷新内容
		if (string.Equals(playerUID, PlayerManager.instance.Player.GUID))
		{
			isFlag = true;
		}

		//同一条消息，不重复刷新内容
		if (string.Equals(messageID, MessageID))
		{
			MessageID = string.Empty;
			isFlag = true;
		}

		return isFlag;
	}

	void onSelectClickHandler(NewBaseEvent evt)
	{
		SelectType currType = (evt.target as NewChatSelect).CurrType;
		switch (currType)
		{
			//查看公会     //查看家园
		case SelectType.VisitGuild:
          {
				//关闭聊天界面
				NewChatManagerV2.instance.transform.gameObject.SendMessage("OnClickMove");

                EmpireAndRankUI viewGuildUI = CocGameManager.instance.empireAndRankUI;
                viewGuildUI.Init(guildData);
                Clear();
                break;
            }
			//拜访玩家
		case SelectType.VisitPlayer:
			{
                // No Clear here: CloudFadeInEnd runs it once the fade ends, with PlayerUID handed
                // through as the fade argument.
                CloudFadeUI.instance.FadeInWithArgs(CloudFadeInEnd, PlayerUID);

                //关闭聊天界面
                NewChatManagerV2.instance.transform.gameObject.SendMessage("OnClickMove");
			}
			break;
			//向他挑衅
		case SelectType.Provoke:
			{
				NewChatManagerV2.instance.ProvokePerson(Name);
				Clear();
			}
			break;
			//屏蔽玩家
		case SelectType.Shield:
			{
				NewChatManagerV2.instance.ConfirmShield(Name);
				//添加数据

				bool isFlag = false;

				// Block entries live in PlayerPrefsX under "ShieldUID" plus the local player's
				// GUID, each stored as uid+60. An existing entry for the sender is rewritten in
				// place. Otherwise the array is copied into one a slot longer with the new entry
				// last, so [a+60] becomes [a+60, b+60].
				string[] strArray = PlayerPrefsX.GetStringArray("ShieldUID" + PlayerManager.instance.Player.GUID);

				for (int i = 0; i < strArray.Length; i++)
				{
					string shieldUID = strArray[i];
					string[] shieldArray = shieldUID.Split('+');
					if (PlayerUID == shieldArray[0])
					{
						isFlag = true;
						strArray[i] = PlayerUID + "+" + 60;
						break;
					}
				}
				if (!isFlag)
				{
					string[] strTemp = new string[strArray.Length + 1];//用来接收二维数据的临时一维数组
					for (int i = 0; i < strTemp.Length; i++)
					{
						if (i == strArray.Length)
						{
							strTemp[i] = PlayerUID + "+" + 60;
						}
						else
						{
							strTemp[i] = strArray[i];
						}
					}
					strArray = strTemp;
				}
				PlayerPrefsX.SetStringArray("ShieldUID" + PlayerManager.instance.Player.GUID, strArray);
				strArray = null;
				Clear();
			}
			break;
			//邀请加入
		case SelectType.Invite:
			{
				NewChatManagerV2.instance.ConfirmInvitation(Name);

				//邀请
				GuildManager.instance.InvitePlayer(PlayerUID);
				Clear();
			}
			break;
			//申请入会(参考查看公会)
		case SelectType.Join:
			{
				GuildManager.instance.JoinGuild(guildData.GuildID);
				EmpireDataCache.RemoveGuildDetailData(guildData.GuildID);
				Clear();
			}
			break;
			//弹劾玩家
		case SelectType.Jmpeach:
			{
				// The report carries this player's GUID plus the sender, message ID and text saved
				// in GetDataInfo; Message is empty for guild notifications.
				SendReportAbuseEvent.ReportData pd = new SendReportAbuseEvent.ReportData();
				pd.uid = PlayerManager.instance.Player.GUID;
				pd.target_uid = PlayerUID;
				pd.target_message_id = MessageID;
				pd.target_message = Message;
				SendReportAbuseEvent evtReport = new SendReportAbuseEvent();
				evtReport.SetRequestData(pd);
				NSSnsProxy.Instance.addToSendQueue(evtReport);
				Clear();
			}
			break;
		case SelectType.RedPacket:
			{
				// The menu stays open here; the personal red packet dialog opens under the shop
				// UI's parent and sends through OnDialogRedPacketClick.
				Transform rootTransform = CocGameManager.instance.ShopUI.transform.parent;
				UIPopRedPacketSettings.OpenPersonal(rootTransform, OnDialogRedPacketClick, PlayerUID);
			}
			break;
		}
	}
	
	private void CloudFadeInEnd(System.Object uid)
	{
        CocGameManager.instance.BuildToFriend(uid as string);
		Clear();
	}

	/// <summary>
	/// Each button is unhooked from onSelectClickHandler, moved under ClearRoot and then destroyed.
	/// The move takes it out of the grid at once, while Destroy only takes effect at the end of the
	/// frame.
	/// </summary>
	void clearList()
	{
		if (listSelects != null)
		{
			foreach (NewChatSelect item in listSelects)
			{
				item.Clear();
				item.RemoveEventListener(NewChatSelectEvent.CLICK, onSelectClickHandler);
				item.transform.SetParent(ClearRoot);
				Destroy(item.gameObject);
			}
			listSelects = null;
		}
	}

	private void CreateRedPacketButton()
	{
		// The red packet button is added only when the shop config reports IsReleased and at least
		// one item of the Conf.RedPacket category is held.
		if (!Conf.BaseConf<Conf.NewShopConfManager>.Instance.IsReleased)
		{
			return ;
		}

		List<Inv.Item> items = ItemDataManager.Instance.getCategories<Conf.RedPacket>(0);

		if (items.Count > 0)
		{
			createPrefab(SelectType.RedPacket);
		}
	}

	//发送个人红包回调
	private void OnDialogRedPacketClick(SendUnionRedPacketEvent.RedPacketSendData data)
	{
		SnsGameManager.instance.SendPersonalRedPacket(data);
	}
}
