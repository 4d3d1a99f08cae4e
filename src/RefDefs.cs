/*
 * Collects, as string constants, the names of types, properties, methods and static fields in the
 * chat library that NSChatProxy loads at runtime. It also declares the delegate types that
 * RefSocket.AddListener hands to that library. RefHelper resolves each Cls_ name against the
 * loaded assembly and each member name against that type, so every string must match the library
 * exactly, including case. The delegates fix the callback signatures: the connect and
 * received-data handlers return bool and get the library's socket as a plain object, and the
 * exception handler also gets a location string.
 */
using System;

/// <summary>
/// Member constants are grouped by the library class they belong to: NSSocket, NSChatDefs,
/// MemCrypto, NSReflector and NSLog. P_Instance serves every lookup of a static Instance property;
/// setCachedRefs reads it from MemCrypto, NSReflector and NSLog. The F_ names are static NSChatDefs
/// fields written through NSChatProxy.setChatConfig, and each value must suit its field's type.
/// Renaming a constant without the matching library member makes its lookup yield null, and the
/// first use of that null member then fails.
/// </summary>
public class RefDefs
{
  /// <summary>
  /// Delegate of connected with the server.
  /// </summary>
  /// <param name="theSocket">The socket.</param>
  public delegate bool DlgConnected(object theSocket);

  /// <summary>
  /// Delegate of chat exception.
  /// </summary>
  /// <param name="err">Error.</param>
  /// <param name="location">Location.</param>
  /// <param name="theSocket">The socket.</param>
  public delegate void chatException(Exception err, string location, object theSocket);

  /// <summary>
  /// Delegate of received command.
  /// </summary>
  /// <param name="args">The args.</param>
  /// <param name="theSocket">The socket.</param>
  public delegate bool chatReceivedArguments(object args, object theSocket);

  /// <summary>
  /// Assets Name of MemoryChat library.
  /// </summary>
  public const string Lib_MemoryChat = "MemoryChat";

  /// <summary>
  /// Class of NSSocket.
  /// </summary>
  public const string Cls_NSSocket = "NSChat.NSSocket";

  /// <summary>
  /// Class of async NSSocket.
  /// </summary>
  public const string Cls_NSSocketAsync = "NSChat.NSSocketAsync";

  #region NSSocket
  /// <summary>
  /// Property of connected.
  /// </summary>
  public const string P_Connected = "IsConnected";

  /// <summary>
  /// Method of make connection.
  /// </summary>
  public const string M_connect = "ConnectAsync";

  /// <summary>
  /// Method of add listener.
  /// </summary>
  public const string M_addListener = "AttachObserver";

  /// <summary>
  /// Method of remove listener.
  /// </summary>
  public const string M_removeListener = "DetachObserver";

  /// <summary>
  /// Method of send message.
  /// </summary>
  public const string M_sendMessage = "SendMessageAsync";

  /// <summary>
  /// Method of update.
  /// </summary>
  public const string M_update = "Update";

  /// <summary>
  /// Method of close.
  /// </summary>
  public const string M_close = "Close";
  #endregion NSSocket

  #region NSChatDefs
  /// <summary>
  /// Class of NSChatDefs.
  /// </summary>
  public const string Cls_NSChatDefs = "NSChat.NSChatDefs";

  /// <summary>
  /// Field of server address.
  /// </summary>
  public const string F_REQUEST_SERVER = "REQUEST_SERVER";

  /// <summary>
  /// Field of server port.
  /// </summary>
  public const string F_REQUEST_PORT = "REQUEST_PORT";

  /// <summary>
  /// Field of game server address.
  /// </summary>
  public const string F_GAME_SERVER = "GAME_SERVER";

  /// <summary>
  /// Field of game server port.
  /// </summary>
  public const string F_GAME_PORT = "GAME_PORT";

  /// <summary>
  /// Field of used pack size defined.
  /// </summary>
  public const string F_usedPackSize = "usedPackSize";
  #endregion NSChatDefs

  #region MemCrypto
  /// <summary>
  /// Class of MemCrypto.
  /// </summary>
  public const string Cls_MemCrypto = "NSChat.MemCrypto";

  /// <summary>
  /// Property of instance.
  /// </summary>
  public const string P_Instance = "Instance";

  /// <summary>
  /// Method of set int32.
  /// </summary>
  public const string M_setInt32 = "setInt32";

  /// <summary>
  /// Method of get int32.
  /// </summary>
  public const string M_getInt32 = "getInt32";

  /// <summary>
  /// Method of encrypt keys.
  /// </summary>
  public const string M_encryptKeys = "encryptKeys";

  /// <summary>
  /// Method of encrypt var.
  /// </summary>
  public const string M_encryptVar = "encryptVar";

  /// <summary>
  /// Method of decrypt var.
  /// </summary>
  public const string M_decryptVar = "decryptVar";
  #endregion MemCrypto

  #region NSReflector
  /// <summary>
  /// Class of NSReflector.
  /// </summary>
  public const string Cls_NSReflector = "NSChat.NSReflector";

  /// <summary>
  /// Method of set message type.
  /// </summary>
  public const string M_setMessageType = "setMessageType";

  /// <summary>
  /// Method of add send message type.
  /// </summary>
  public const string M_addSendType = "addSendType";

  /// <summary>
  /// Method of add recv message type.
  /// </summary>
  public const string M_addRecvType = "addRecvType";
  #endregion NSReflector

  #region NSLog
  /// <summary>
  /// Class of NSLog.
  /// </summary>
  public const string Cls_NSLog = "NSChat.NSLog";

  /// <summary>
  /// Property Log String.
  /// </summary>
  public const string P_LogStr = "LogStr";

  /// <summary>
  /// Property Err String.
  /// </summary>
  public const string P_ErrStr = "ErrStr";

  /// <summary>
  /// Method of clean log.
  /// </summary>
  public const string M_clearLog = "clearLog";

  /// <summary>
  /// Method of clean err.
  /// </summary>
  public const string M_clearErr = "clearErr";
  #endregion NSLog
}
