/*
 * Holds string constants that name a library, its classes, one property, its methods and its
 * fields. Each prefix marks the kind of name: Lib_ for the library, Cls_ for a class, and P_, M_
 * and F_ for the members of the Cls_ entry listed just above them. These are plain strings, so the
 * compiler never checks them against the target, and a spelling or case change on either side only
 * shows up when a lookup runs. ServerType and the two api strings sit alongside as related values.
 */
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Every member is a const or a nested type, so callers read them as NSSnsDefs.Name and never need
/// an instance.
/// </summary>
public class NSSnsDefs 
{
    public const string Lib_MemorySns                = "MemorySns";

    /// <summary>
    /// Unlike the bare Lib_MemorySns, the Cls_ values carry the "Sns." namespace prefix, so they
    /// are full type names.
    /// </summary>
    public const string Cls_NSSnsManager             = "Sns.NSSnsManager";
    /// <summary>
    /// The P_ prefix marks a property rather than a method or field, and the Instance name belongs
    /// to the NSSnsManager class above.
    /// </summary>
    public const string P_NSSnsInstance              = "Instance";

    /// <summary>
    /// The M_ names from here down to M_NextMessageTime keep the target's mixed casing, as in
    /// addMessage beside SendHeartbeat, so they must not be normalised to one style.
    /// </summary>
    public const string M_addMessage                 = "addMessage";
    public const string M_setHeartEvent              = "setHeartEvent";
    public const string M_SendHeartbeat              = "SendHeartbeat";
    public const string M_addListener                = "addListener";
    public const string M_removeListener             = "removeListener";
    public const string M_update                     = "update";
    public const string M_jsonEncode                 = "jsonEncode";
    public const string M_jsonDecode                 = "jsonDecode";
    public const string M_clearQueue                 = "clearQueue";
    public const string M_sendAllEventsImmediately   = "sendAllEventsImmediately";
    public const string M_SendMergeEventsImmediately = "SendMergeEventsImmediately";
    public const string M_cachedUT                   = "cachedUT";
    public const string M_getLastUTIndex             = "getLastUTIndex";
    public const string M_getUTRefer                 = "getUTRefer";
    public const string M_compressString             = "compressString";
    public const string M_decompressBytes            = "decompressBytes";
    public const string M_DecompressMemoryBytes      = "DecompressMemoryBytes";

    //自定义数据的解析支持
    public const string M_RegisterTypeParse          = "RegisterTypeParse";

    public const string M_NextMessageTime            = "NextMessageTime";

    /// <summary>
    /// The F_ names from isLogin to recvData belong to NSSnsData, and the same grouping holds for
    /// the UTRefer and NSSnsConfig blocks below.
    /// </summary>
    public const string Cls_NSSnsData                = "Sns.NSSnsData";
    public const string F_isLogin                    = "isLogin";
    public const string F_codeErr                    = "codeErr";
    public const string F_strErr                     = "strErr";

    public const string F_msgDelta                   = "msgDelta";
    public const string F_sendData                   = "sendData";
    public const string F_recvData                   = "recvData";

    public const string Cls_UTRefer                 = "Sns.UTRefer";
    public const string F_snsU                      = "snsU";
    public const string F_snsT                      = "snsT";

    public const string Cls_NSSnsConfig              = "Sns.NSSnsConfig";
    public const string F_useZlib                    = "useZlib";
    public const string F_useMD5                     = "useMD5";
    public const string F_useHash                    = "useHash";
    public const string F_serverUrl                  = "serverUrl";
    public const string F_sendDelta                  = "sendDelta";
    public const string F_heartDelta                 = "heartDelta";

    public const string F_isDebug                    = "isDebug";
    public const string F_useQueue                   = "useQueue";
    public const string F_retryTimes                 = "retryTimes";
    public const string F_timeouts                   = "timeouts";
    public const string F_errorTimes                 = "errorTimes";
    /// <summary>
    /// The value keeps its "m" prefix because it has to match the field name exactly as spelled.
    /// </summary>
    public const string F_mStopAutoUpdate            = "mStopAutoUpdate";
    public const string F_queueCount                 = "queueCount";

    /// <summary>
    /// These two are message strings rather than member names, so they do not belong to any of the
    /// classes listed above.
    /// </summary>
    public const string API_NAME                     = "api_name";
    public const string API_HEARTBEAT                = "api.postHeartBeat";


    /// <summary>
    /// The values use default numbering, so Game is 0, BattleGet is 1 and BattleSet is 2, and
    /// inserting or reordering entries changes any stored or compared integer.
    /// </summary>
    public enum ServerType
    {
        Game,
        BattleGet,
        BattleSet,  
    }

}
