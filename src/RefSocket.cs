/*
 * Wraps one socket object of the runtime-loaded chat library, created by name through RefHelper
 * and driven entirely by reflection. The constructor fixes the library class name, creates the
 * object and caches the most used members: Connected, Update and SendMessageAsync. Connect,
 * listener changes and close look their methods up through RefHelper on each call. A caller
 * registers a MonoBehaviour with delegates for connect, received data and exceptions, then
 * connects and calls update itself, since RefSocket has no frame loop of its own.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Ref socket.
/// </summary>
internal class RefSocket
{
  /// <summary>
  /// The name of the cls sock.
  /// </summary>
  private string mClsSockName = string.Empty;

  /// <summary>
  /// The m_ socket.
  /// </summary>
  private object mSocket;

  /// <summary>
  /// Property of connected.
  /// </summary>
  private PropertyInfo mCachedConnected;

  /// <summary>
  /// Cached method of update.
  /// </summary>
  private MethodInfo mCachedUpdate;

  /// <summary>
  /// Cached method of send message.
  /// </summary>
  private MethodInfo mCachedSendMessage;

  /// <summary>
  /// Initializes a new instance of the <see cref="RefSocket"/> class.
  /// </summary>
  public RefSocket()
  {
    // Set before createObject and CachedRefs, which both resolve members against this class name;
    // Cls_NSSocketAsync names a different library class.
    mClsSockName = RefDefs.Cls_NSSocket;
    mSocket = RefHelper.Instance.createObject(mClsSockName);
    CachedRefs();
  }

  #region Properties
  /// <summary>
  /// Gets a value indicating whether this <see cref="RefSocket"/> is connected.
  /// </summary>
  /// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
  public bool Connected
  {
    get
    {
      bool res = false;
      // Unboxes the library's IsConnected value, which must be a bool.
      res = (bool)mCachedConnected.GetValue(mSocket, null);
      return res;
    }
  }
  #endregion Properties

  #region Public Methods
  /// <summary>
  /// Update this instance.
  /// </summary>
  public void update()
  {
    // Forwards to the library socket's Update; only the owner's calls drive it.
    mCachedUpdate.Invoke(mSocket, null);
  }

  /// <summary>
  /// Connect with the specified ip and port.
  /// </summary>
  /// <param name="ip">Ip.</param>
  /// <param name="port">Port.</param>
  public void connect(string ip, int port)
  {
    MethodInfo mInfo = null;
    InitSecurity(ip, port);
    mInfo = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_connect);
    mInfo.Invoke(mSocket, new object[] { ip, port });
  }

  /// <summary>
  /// The true flag turns any call to this string-name overload into a compile error; the
  /// delegate-based AddListener takes its place.
  /// </summary>
  [Obsolete("Obsolete, please use AddListener(MonoBehaviour obj, RefDefs.DlgConnected dlgConnect, RefDefs.chatReceivedArguments dlgRecv, RefDefs.chatException dlgExp)", true)]
  public bool addListener(MonoBehaviour obj, string connectName, string recvName, string exceptionName)
  {
    return addListener(obj, connectName, recvName, exceptionName, false);
  }

  [Obsolete("Obsolete, please use AddListener(MonoBehaviour obj, RefDefs.DlgConnected dlgConnect, RefDefs.chatReceivedArguments dlgRecv, RefDefs.chatException dlgExp, bool isTop)", true)]
  public bool addListener(MonoBehaviour recvObj, string connectName, string recvName, string exceptionName, bool isTop)
  {
    bool res = false;
    MethodInfo mInfo = null;

    mInfo = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_addListener);
    res = (bool)mInfo.Invoke(mSocket, new object[] { recvObj, connectName, recvName, exceptionName, isTop});
    return res;
  }

  public bool AddListener(MonoBehaviour recvObj, RefDefs.DlgConnected dlgConnect, RefDefs.chatReceivedArguments dlgRecv, RefDefs.chatException dlgExp)
  {
    return AddListener(recvObj, dlgConnect, dlgRecv, dlgExp, false);
  }

  public bool AddListener(MonoBehaviour recvObj, RefDefs.DlgConnected dlgConnect, RefDefs.chatReceivedArguments dlgRecv, RefDefs.chatException dlgExp, bool isTop)
  {
    bool res = false;
    MethodInfo mInfo = null;

    mInfo = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_addListener);
    // The delegates go to AttachObserver unchanged, so they follow the signatures declared in
    // RefDefs; the bool is the library's own result.
    res = (bool)mInfo.Invoke(mSocket, new object[] { recvObj, dlgConnect, dlgRecv, dlgExp, isTop});
    return res;
  }

  /// <summary>
  /// Removes the listener.
  /// </summary>
  /// <param name="recvObj">Recv object.</param>
  public bool removeListener(MonoBehaviour recvObj)
  {
    bool res = false;
    MethodInfo mInfo = null;

    mInfo = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_removeListener);
    // Removes by the same MonoBehaviour that was passed to AddListener; the bool is the library's
    // result.
    res = (bool)mInfo.Invoke(mSocket, new object[] { recvObj });
    return res;
  }

  /// <summary>
  /// Sends the message.
  /// </summary>
  /// <param name="msg">Message.</param>
  public void sendMessage(object msg)
  {
    // msg is passed as a plain object with no type check here and goes straight to
    // SendMessageAsync.
    mCachedSendMessage.Invoke(mSocket, new object[] { msg });
  }

  /// <summary>
  /// Close this instance.
  /// </summary>
  public void close()
  {
    MethodInfo mInfo = null;

    // Looked up on every call, though RefHelper serves it from its cache after the first.
    mInfo = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_close);
    mInfo.Invoke(mSocket, null);
  }
  #endregion Public Methods

  #region Private Methods
  /// <summary>
  /// Cacheds the refs.
  /// </summary>
  private void CachedRefs()
  {
    // All three are resolved against mClsSockName; a name missing from the library leaves its
    // field null until the first use fails.
    mCachedConnected = RefHelper.Instance.getPropertyInfo(mClsSockName, RefDefs.P_Connected);
    mCachedUpdate = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_update);
    mCachedSendMessage = RefHelper.Instance.getMethodInfo(mClsSockName, RefDefs.M_sendMessage);
  }

  /// <summary>
  /// Inits the security.
  /// </summary>
  /// <param name="ip">Ip.</param>
  /// <param name="port">Port.</param>
  private void InitSecurity(string ip, int port)
  {
  }
  #endregion Private Methods
}
