/*
 * Fills the api.getVirtualServers request with the player's device and site IDs, then turns the
 * reply into ServerData entries. getData reads RecvData only when code is OK. It stores last_play
 * and adds one ServerData for each element of servers. Nested senate and governor objects are
 * mapped by JsonDataReflector.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class GetVirtualServersEvent : NSSnsEvent
{
    private int mLastPlay=0;
    private string api_name = "api.getVirtualServers";
    private List<ServerData> mDataList = new List<ServerData>();
    

    public int lastPlay
    {
        get { return mLastPlay; }
    }
    public List<ServerData> dataList
    {
        get { return mDataList; }
    }
	public override void encode()
	{
		base.encode();
	}

	public override void OnSent()
	{
    }

	public override void decode()
	{
		base.decode();
	}
	public void setData()
	{
        string dtId = PlayerManager.instance.Player.DT_ID;
        int siteId = PlayerManager.instance.Player.SITE_ID;
        addJsonData("api_name", api_name);
        addJsonData("device_id", dtId);
        addJsonData("site_id", siteId);
    }

    /// <summary>
    /// Appends to mDataList without clearing it first, so a second call adds the servers again. For
    /// any code other than OK it returns before reading anything.
    /// </summary>
    public void getData()
    {
        Hashtable subHt = null;
        if (code != SnCode.OK)
            return;
        mLastPlay = jsToInt(RecvData["last_play"]);
        ArrayList ary = RecvData["servers"] as ArrayList;
        for (int i = 0; i < ary.Count; i++)
        {
            Hashtable ht = ary[i] as Hashtable;
            var sd = new ServerData();
            string fullName = Convert.ToString(ht["name"]);
            // A name such as "Rome#3" gives name "Rome" and number "3", and "A#B#C" keeps only A
            // and B. A name without '#' takes the element's index as its number.
            string[] nameParts = fullName.Split('#');
            sd.name = nameParts[0];
            if (nameParts.Length > 1)
                sd.number = nameParts[1];
            else
                sd.number = i.ToString();
            // Convert.ToInt32 turns a missing key, which reads as null, into 0.
            sd.playerCount = Convert.ToInt32(ht["players"]);
            sd.onlineCount = Convert.ToInt32(ht["online"]);
            sd.serverID = Convert.ToInt32(ht["server_id"]);

            sd.wb_townLimit = Convert.ToInt32(ht["wb_town_limit"]);
            // These keys may be absent, and the matching fields then stay 0.
            string str = "has_ewar";
            if (ht.ContainsKey(str))
            {
                sd.has_ewar = Convert.ToInt32(ht[str]);
            }
            str="has_artifact";
            if (ht.ContainsKey(str))
            {
                sd.has_artifact = jsEmptyToInt(ht[str]);
            }
            str = "has_wonder";
            if (ht.ContainsKey(str))
            {
                sd.has_wonder = jsEmptyToInt(ht[str]);
            }
            str = "has_fight";
            if (ht.ContainsKey(str))
            {
                sd.has_fight = jsEmptyToInt(ht[str]);
            }

            str = "site_id";
            if(ht.ContainsKey(str))
            {
                sd.site_id = jsEmptyToInt(ht[str]);
            }

            // senate and governor are set only when the reply holds a JSON object for them;
            // otherwise they stay null.
            subHt = ht["senate"] as Hashtable;
            if (subHt != null)
            {
                sd.senate = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SenateData>(subHt);
            }
            subHt = ht["governor"] as Hashtable;
            if (subHt != null)
            {
                sd.governor = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<CaesarData>(subHt);
            }

            mDataList.Add(sd);
        }
    }

    public class ServerData
    {
        public string name;
        public string number;
        public int serverID;
        public int playerCount;
        public int onlineCount;
        public int wb_townLimit;
        public int server_state;
        public int has_ewar;
        public int has_artifact;
        public int has_wonder;
        public int has_fight;
        public int site_id;
        public SenateData senate;
        public CaesarData governor;
    }
	public class SenateData
	{
        public string name;
        public string flag;
    }
    public class CaesarData
    {
        public string nickname;
        public string flag;
    }
}
