/*
 * Shows a guild notification entry and, when the target is the local player, applies the rank
 * change to that player. SetNotifyMessage(Scmd11151) builds the localized text from a map of op
 * types to keys and sets Job from the op type. It then passes the target's ID and name with that
 * Job to setPlayerInfo, so Job must be set first. The protected overload also places the bar from
 * the collider height and starts the fade-in.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol.s2c;
using Conf;

/// <summary>
/// New message notify.
/// </summary>
public class NewMsgNotify : NewMsgBase
{
	// notify operation types
	private const int OP_DEMOTED = 1;
	private const int OP_PROMOTED_TO_ELDER = 2;
	private const int OP_PROMOTED_TO_PRAETOR = 3;
	private const int OP_PROMOTED_TO_CAESAR = 4;
	private const int OP_JOIN = 10;
	private const int OP_QUIT = 11;
	private const int OP_KICKED = 12;
	private const int OP_NEW_MASTER = 100;
	private const int OP_RED_PACK = 110;

	private const int JOB_PUBLIC = 1;

	//info
	public UILabel lblMessage;

	private Dictionary<int, string> message;
	private int[] job;

	public NewMsgNotify()
	{
		Dictionary<int, string> msg = new Dictionary<int, string> ();
		msg.Add (1, "NT_DEMOTE");
		msg.Add (2, "NT_PRMOTEELDER");
        msg.Add (3, "NT_PRMOTEPRAETOR");
        msg.Add (4, "NT_PRMOTECAESAR");
        msg.Add(100, "NT_PRMOTEELDER");
        msg.Add(110, "IET_REDPACK_COLLECT");
		msg.Add (10, "NT_JOIN");
		msg.Add (11, "NT_LEFT");
		msg.Add (12, "NT_KICK");
        msg.Add(20, "IET_EMPIRECHALL_DONATEREP");
		message = msg;

        // Indexed by op type for ranks 1 to 4, so job[3] is 3; the last entry, 100, is the new
        // master rank.
        this.job = new int[] { 0, 1, 2, 3, 4, 100 };
	}
	
	public void SetNotifyMessage (Scmd11151 data)
	{
        WData = data;
		SetNotifyMessage (data.e_op_type, data.f_target_id, data.d_message_id, data.b_sendTime, data.i_op_name, data.g_target_name);
		setPlayerInfo (data.f_target_id, data.g_target_name, Job);
	}
	
	protected void SetNotifyMessage (int opType, string id, string messageID, int timeStamp, string opPlayerName, string targetPlayerName)
	{
		//message only related to guild
		MessageID = messageID;
		
		string str;
		int j = 0;
		
        // Five op types fill the op name and a job name, red packs fill the op and target names,
        // and every other type uses the text unformatted; in each branch an op type missing from
        // the map throws KeyNotFoundException.
        if (opType == OP_DEMOTED
            || opType == OP_PROMOTED_TO_ELDER
            || opType == OP_PROMOTED_TO_PRAETOR
            || opType == OP_KICKED
            || opType == OP_NEW_MASTER)
		{
			string key = message [opType];
			string fmt = LangMappingKeys.GetString (key);
            str = string.Format(fmt, opPlayerName, CocUIUtility.ConvertJob(opType));
		}
        else if (opType == OP_RED_PACK)
        {
            string key = message[opType];
            string fmt = LangMappingKeys.GetString(key);
            str = string.Format(fmt, opPlayerName, targetPlayerName);
        }
        else
        {
			str = LangMappingKeys.GetString (message[opType]);
		}
		
		// New master takes job[5] = 100, rank changes take job[opType], and join, quit and kick
		// take JOB_PUBLIC; other types keep the previous Job. The local player's GuildInfo.Job
		// changes too when the target ID is theirs.
		if (opType == OP_NEW_MASTER) {
			j = job.Length - 1;
			
			if (id == PlayerManager.instance.Player.GUID) {
				PlayerManager.instance.Player.GuildInfo.Job = job[j];
			}
			
			Job = job[j];
		}else if (opType == OP_DEMOTED || opType == OP_PROMOTED_TO_ELDER || opType == OP_PROMOTED_TO_PRAETOR || opType == OP_PROMOTED_TO_CAESAR) {
			if (id == PlayerManager.instance.Player.GUID) {
				PlayerManager.instance.Player.GuildInfo.Job = job[opType];
			}
			
			Job = job[opType];
		}else if (opType == OP_JOIN || opType == OP_QUIT || opType == OP_KICKED) {
			if (id == PlayerManager.instance.Player.GUID) {
				PlayerManager.instance.Player.GuildInfo.Job = JOB_PUBLIC;
			}
			
            Job = JOB_PUBLIC;
		}
		
		lblMessage.text = str;
		
		TimeStamp = timeStamp;
		UpdateTime ();
		
		// The bar sits at the collider's bottom edge: a collider 80 high puts sptBar at y -80.
		BoxCollider collider = GetComponent<Collider>() as BoxCollider;
		height = collider.size.y;
		
		Vector3 pos = sptBar.transform.localPosition;
		pos.y = -height;
		sptBar.transform.localPosition = pos;
		
		FadeIn ();
	}
}
