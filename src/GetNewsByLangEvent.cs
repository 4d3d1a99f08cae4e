/*
 * Downloads the system announcements for the configured language and stores them in
 * PlayerManager.instance.announcemnets, ordered by DisplayWeight from highest to lowest. getData
 * returns true only when the call succeeded and at least one announcement arrived.
 */
using System;
using System.Collections;

public class GetNewsByLangEvent : NSSnsEvent
{
	private string api_name = "message.getSystemNews";
	
	public GetNewsByLangEvent()
		: base()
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

	public void setData()
	{
		addJsonData("api_name", api_name);
		// The language enum value is used as an index into ConfigData.LanguageName to get the
		// string the server expects.
		addJsonData("lang", ConfigData.LanguageName [(int)(SaveDataManager.instance.configData.language)]);
	}
	
	public bool getData()
	{
		bool ret = (bool)RecvData["ret"];
		
		if (ret)
		{
			PlayerManager.instance.announcemnets.Clear();
			ArrayList data = RecvData["data"] as ArrayList;
			for (int i = 0; i < data.Count; ++i)
			{
				Hashtable sendData = data[i] as Hashtable;
				Announcement d = new Announcement();
				d.ID = (string)sendData["id"];
				d.Title = (string)sendData["title"];
				d.Message = (string)sendData["content"];
				d.Type = (Announcement.announceType)Convert.ToInt32(sendData["msg_type"]);
				d.TimeStamp = Convert.ToInt32(sendData["sent_ts"]);
				d.DisplayWeight = Convert.ToInt32(sendData["display_weight"]);
				
				//insert sorted
				bool inserted = false;
				for (int j = 0; j < PlayerManager.instance.announcemnets.Count; ++j) { 
					if (d.DisplayWeight > PlayerManager.instance.announcemnets[j].DisplayWeight) {
						PlayerManager.instance.announcemnets.Insert(j, d);
						inserted = true;
						break;
					}
				}
				if (!inserted) {
					PlayerManager.instance.announcemnets.Add(d);					
				}
				
			}
			// A successful reply with an empty list still returns false.
			if (PlayerManager.instance.announcemnets.Count > 0)
			{
				return true;
			}
			return false;
		}
		return false;
	}
}
