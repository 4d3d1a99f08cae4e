/*
 * Request events for the server. GetOpponentEvent fetches the current opponent's role variables
 * for a PvP battle, including the base map and blessing equipment. The two red packet events claim
 * a union red packet or read its state. Each class sets its API name in encode, adds its
 * parameters through a setter, and exposes the reply held in RecvData through properties that
 * convert hashtables into typed objects with JsonDataReflector.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System.Collections.Generic;
using SgJson;
using Conf;

public class GetOpponentEvent : NSSnsEvent
{
    #region 常量定义
    const string api_name = "api.getBattleRoleVar";
    #endregion

    #region attribute
    System.Collections.Hashtable mBuildDate;
    #endregion

    #region interface

    /// <summary>
    /// 编码数据到Hashtable
    /// </summary>
    public override void encode()
    {
        base.encode();

        addJsonData("api_name", api_name);
    }
    /// <summary>
    /// 从Hashtable中解析数据
    /// </summary>
    public override void decode()
    {
        base.decode();
    }
    #endregion

    public void SetRequestData()
    {
        // Comma-separated variable names the server returns for the opponent. "map" is read back
        // by BuildData. The key list of GetOpponentOrNpcRoleVarEvent is appended, and
        // InitBattleData later hands the same reply to that class.
        string keys = "union,status,solider_levels,obstacle_update_ts,town,tutorial,hero_list,star,w_achieve_point";
        keys += ",map";
        keys += "," + GetOpponentOrNpcRoleVarEvent.RoleOrNpcVarData.RoleOrNpcKeys;
        keys += ",castle_soldiers";
        
		addJsonData("api_name", api_name);
		// Uses PlayerManager's opponent GUID, so that GUID must be set before this request is
		// built; ChallengeManager sets it from the challenge reply.
		addJsonData("uid",PlayerManager.instance.Opponent.GUID);
		addJsonData("var_name", keys);
    }

    public System.Collections.Hashtable BuildData
    {
        get
        {
            // Cached after the first successful read. If "map" is missing or is not a Hashtable,
            // the field stays null and the lookup repeats on the next access.
            if (null == mBuildDate)
            {
                mBuildDate = RecvData["map"] as System.Collections.Hashtable;
            }

            return mBuildDate;
        }
    }

    public void InitBattleData()
    {
        GetOpponentOrNpcRoleVarEvent.SetBattleData(RecvData);
    }

    public SendGetEquipsEvent.EquipsData BlessingData
    {
        get
        {
            SendGetEquipsEvent.EquipsData data = null;
            // Not cached: each access converts the "opponent_bless" table again.
            System.Collections.Hashtable ht = RecvData["opponent_bless"] as System.Collections.Hashtable;
            data = JsonDataReflector.Instance.getCustomObjectFromJsonData<SendGetEquipsEvent.EquipsData>(ht);
            return data;
        }
    }
}

public class GetUnionRedPacketEvent : NSSnsEvent
{
    #region attribute
	
	private bool mIsDone = false;
	
	private string api_name = "redpack.getUnionPack";


	#endregion
	
	
	#region interface
	
    
    /// <summary>
    /// 编码数据到Hashtable
    /// </summary>
    public override void encode()
    {
        base.encode();

        addJsonData("api_name", api_name);
    }
    /// <summary>
    /// 从Hashtable中解析数据
    /// </summary>
    public override void decode()
    {
        base.decode();
    }
	#endregion
	
	public void SetData(string redpack_id)
	{
		addJsonData("redpack_id",redpack_id);
	}
	
	
	public bool IsDone
	{
		get
		{
			return mIsDone;
		}
		set
		{
			mIsDone = value;
		}
	}

    public class RedPacketServerData
    {
        public int max_gem = 0;
        public int max_num = 0;
        public int current_num = 0;
        public int send_ts = 0;
        public string redpack_splic = string.Empty;
        public string owner_uid = string.Empty;
        public string redpack_id = string.Empty;
        public string union_id = string.Empty;
        public string desc = string.Empty;
        public string owner_nickname = string.Empty;
    }

    public class RecvPeopleData
    {
        public int num = 0;
        public string uid = string.Empty;
        public string nickname = string.Empty;
    }

    public class UnionRedPacketRecvData
    {
        public int code = 0;
		public int gem = 0;
        public RedPacketServerData redpack;
		public List<RecvPeopleData> history;
	}
	
	public UnionRedPacketRecvData Data
	{
		get
		{
			// Converted anew on every access, so a caller that reads several fields should keep
			// the returned object.
			UnionRedPacketRecvData recvData = 
				JsonDataReflector.Instance.getCustomObjectFromJsonData<GetUnionRedPacketEvent.UnionRedPacketRecvData>(RecvData);
			return recvData;
		}
	}

    /// <summary>
    /// Maps the server's red packet failure codes to localized text; for example, -12 gives the
    /// string under RP_ALREADY_GET_REDPACK. Any other code, including 0, gives an empty string.
    /// </summary>
    public static string GetError(int code)
    {
        if (code == -10)
        {
            return BaseConf<LangConfManager>.Instance.GetString("RP_NOT_IN_UNION");
        }
		else if (code == -11)
		{
			return BaseConf<LangConfManager>.Instance.GetString("RP_EmptyInfo");
		}
		else if (code == -12)
		{
			return BaseConf<LangConfManager>.Instance.GetString("RP_ALREADY_GET_REDPACK");
		}
		else if (code == -13)
		{
			return BaseConf<LangConfManager>.Instance.GetString("RP_REDPACK_NOT_EXITS");
		}
		else if (code == -14)
		{
			return BaseConf<LangConfManager>.Instance.GetString("RP_REDPACK_TIME_LIMIT");
		}
        return string.Empty;
    }
}

public class GetUnionRedPacketStateEvent : NSSnsEvent
{
    #region attribute
	private string api_name = "redpack.getUnionPackState";


	#endregion
	
	
	#region interface
	
    
    /// <summary>
    /// 编码数据到Hashtable
    /// </summary>
    public override void encode()
    {
        base.encode();

        addJsonData("api_name", api_name);
    }
    /// <summary>
    /// 从Hashtable中解析数据
    /// </summary>
    public override void decode()
    {
        base.decode();
    }
	#endregion
	
	public void SetData(string redpack_id)
	{
		addJsonData("redpack_id",redpack_id);
	}
	
	/// <summary>
	/// Reuses the reply shape of GetUnionRedPacketEvent and, like it, converts RecvData on every
	/// access.
	/// </summary>
	public GetUnionRedPacketEvent.UnionRedPacketRecvData Data
	{
		get
		{
			GetUnionRedPacketEvent.UnionRedPacketRecvData recvData = 
				JsonDataReflector.Instance.getCustomObjectFromJsonData<GetUnionRedPacketEvent.UnionRedPacketRecvData>(RecvData);
			return recvData;
		}
	}
}
