/*
 * Sends one union operation chosen by a setter: add, kick, quit or member list, each writing the
 * API name and a cmd value. The setter also records ActType, which getData uses to decide how to
 * read the reply, so a setter must run before getData. For a member-list reply getData rebuilds
 * PlayerManager's guild detail in place; the Data property and GetReveivedData give other views of
 * the same reply.
 */
using UnityEngine;
using System;
using System.Collections;

public class UnionOpEvent : NSSnsEvent
{
    private string api_name = "union.unionOp";
    public UnionActType ActType;
    public string GuildId;

    public UnionOpEvent()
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

    //add
    public void setDataAdd(string guild_id)
    {
        ActType = UnionActType.Add;
        this.addJsonData("api_name", api_name);
        this.addJsonData("cmd", "add");
        this.addJsonData("union_id", guild_id);
        // Only the add and member-list setters name a union; add records GuildId here, while for
        // the member list it is taken from the reply.
        this.GuildId = guild_id;
    }
    //kick out
    public void setDataKick(string kick_uid)
    {
        ActType = UnionActType.Kick;
        this.addJsonData("api_name", api_name);
        this.addJsonData("cmd", "kick");
        this.addJsonData("kick_uid", kick_uid);
    }

    //quit
    public void setDataQuit()
    {
        ActType = UnionActType.Quit;
        this.addJsonData("api_name", api_name);
        this.addJsonData("cmd", "quit");
    }
    //获取联盟成员
    public void setDataGetNumbers(string guild_id)
    {
        ActType = UnionActType.Get;
        this.addJsonData("api_name", api_name);
        this.addJsonData("cmd", "getMembers");
        this.addJsonData("union_id", guild_id);
    }
    /// <summary>
    /// Kick and quit replies are not read and always return true; add returns the reply's ret
    /// value, which must be a boolean for the cast.
    /// </summary>
    public bool getData()
    {
        if (ActType == UnionActType.Add)
        {
            Hashtable RcHashtable = RecvData; ;

            if ((bool)RcHashtable["ret"])
            {
                return true;
            }
            return false;
        }
        else if (ActType == UnionActType.Get)
        {
            Hashtable RcHashtable = RecvData;

            if (RcHashtable != null)
            {
                GuildDetailData tmpItem = PlayerManager.instance.guildDetail;
                ArrayList tmpMembers = RcHashtable["members"] as ArrayList;
                GuildId = RcHashtable["union_id"] as string;
                // Cleared first so a repeated request replaces the member list instead of adding
                // to it.
                tmpItem.guildMemberDetail.Clear();
                for (int i = 0; i < tmpMembers.Count; i++)
                {
                    Hashtable rowHashtable = tmpMembers[i] as Hashtable;
					GuildMemberDetailData tmpMemberData = new GuildMemberDetailData ();
					// Rank follows the server's order and is set before the Sort below, so it
					// keeps that order even if sorting moves the entry.
					tmpMemberData.Rank = i + 1;
					string name = (string)rowHashtable["nickname"];
					// Nicknames pass through ConstrainPlayerName before being stored.
					tmpMemberData.NickName = DalteRen.instance.ConstrainPlayerName(name);
					tmpMemberData.Exp = Convert.ToInt32(rowHashtable["exp"]);
					tmpMemberData.UID = (string)rowHashtable["uid"];
					tmpMemberData.ReputationPoint = Convert.ToInt32(rowHashtable["achieve_point"]);
					tmpMemberData.Job = Convert.ToInt32(rowHashtable["role_grade"]);
					tmpMemberData.TroopsDonated = Convert.ToInt32(rowHashtable["send_solider_num"]);
					tmpMemberData.StarsDonated = Convert.ToInt32(rowHashtable["star"]);
					tmpMemberData.ActivityLevel = Convert.ToInt32(rowHashtable["activity_level"]);
					tmpMemberData.LastOffLineBefore = Convert.ToInt32(rowHashtable["last_offline_before"]);
					tmpMemberData.UnionAchievePoint = Convert.ToInt32(rowHashtable["union_achieve_point"]);
					tmpMemberData.upward_level = Convert.ToInt32(rowHashtable["upward_level"]);
					tmpMemberData.GuildId = GuildId;
					// Avatar, frame and title go through jsEmptyToInt rather than Convert.ToInt32.
					tmpMemberData.PlayerAvatar = jsEmptyToInt(rowHashtable["avatar"]);
					tmpMemberData.PlayerAvatarFrame = jsEmptyToInt(rowHashtable["avatar_frame"]);
					tmpMemberData.PlayerTitle = jsEmptyToInt(rowHashtable["avatar_title"]);
                    tmpItem.guildMemberDetail.Add(tmpMemberData);
                }
                tmpItem.guildMemberDetail.Sort();
                tmpItem.MaxCount = Convert.ToInt32(RcHashtable["max_num"]);
                tmpItem.Description = (string)RcHashtable["slogan"];
                tmpItem.RequirementId = Convert.ToInt32(RcHashtable["restriction"]);
                tmpItem.ReputationPoint = Convert.ToInt32(RcHashtable["repute"]);
                tmpItem.Level = Convert.ToInt32(RcHashtable["level"]);
                tmpItem.LevelUpStars = Convert.ToInt32(RcHashtable["levelup"]); //联盟升级资源
                tmpItem.Stars = Convert.ToInt32(RcHashtable["star"]);
                //v2
                Hashtable lvupHt = RcHashtable["levelupV2"] as Hashtable;
                tmpItem.upgradeType = (string)lvupHt["type"];
                tmpItem.upgradeResType = (Resource)Convert.ToInt32(lvupHt["res_type"]);
                tmpItem.upgradeCost = Convert.ToInt32(lvupHt["number"]);
            }
        }
        return true;
    }

	public GetUnionStatusEvent.UnionCheckData Data
	{
		get
		{
			// Deserialized again from RecvData on each read.
			GetUnionStatusEvent.UnionCheckData data = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<GetUnionStatusEvent.UnionCheckData>(RecvData);
			return data;
		}
	}

    /// <summary>
    /// Returns the raw reply table for callers that read fields getData does not map.
    /// </summary>
    public Hashtable GetReveivedData()
    {
        return RecvData;
    }
}
