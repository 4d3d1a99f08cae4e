/*
 * Loads the chat library from a TextAsset's bytes and exposes, through reflection, its MemCrypto,
 * NSReflector and NSLog singletons and its static NSChatDefs fields. The first access to Instance
 * runs the constructor, which loads the assembly and records its full name. It then runs init,
 * which caches the singletons and MemCrypto methods and pushes server settings and the NSMessage
 * type into the library. The encryption calls use those cached MethodInfos directly. Config, type
 * registration and log clearing go through RefHelper on each call. MethodInfo.Invoke wraps
 * exceptions from library code in TargetInvocationException.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// NSChat proxy.
/// </summary>
public sealed class NSChatProxy
{
  /// <summary>
  /// The chat library.
  /// </summary>
  private TextAsset chatLibrary;

  #region Reflect Objects
  /// <summary>
  /// The Chat assembly.
  /// </summary>
  private Assembly mChatAsm;

  /// <summary>
  /// The m_ asm full name.
  /// </summary>
  private string mAsmFullName;

  /// <summary>
  /// The cached instance.
  /// </summary>
  private object mCachedInstance;

  /// <summary>
  /// The cached set int32.
  /// </summary>
  private MethodInfo mCachedSetInt32;

  /// <summary>
  /// The cached get int32.
  /// </summary>
  private MethodInfo mCachedGetInt32;

  /// <summary>
  /// The encrypty keys.
  /// </summary>
  private MethodInfo mCachedEncryptKeys;

  /// <summary>
  /// The encrypt var.
  /// </summary>
  private MethodInfo mCachedEncryptVar;

  /// <summary>
  /// The decrypt var.
  /// </summary>
  private MethodInfo mCachedDecryptVar;

  /// <summary>
  /// TheNSReflector instance.
  /// </summary>
  private object mObjReflector;

  /// <summary>
  /// The NSLog instance.
  /// </summary>
  private object mObjLogInst;

  /// <summary>
  /// The property of log.
  /// </summary>
  private PropertyInfo mPropertyLog;

  /// <summary>
  /// The property of err.
  /// </summary>
  private PropertyInfo mPropertyErr;
  #endregion Reflect Objects

  private static NSChatProxy _instance = null;
  public static NSChatProxy Instance
  {
    get
    {
      if (_instance == null)
      {
        // _instance is assigned before init because init's lookups go through RefHelper, which
        // reads NSChatProxy.Instance.AsmFullName; at that point Instance returns this object
        // instead of constructing another.
        _instance = new NSChatProxy();
        try
        {
          _instance.init();
        }
        catch
        {
          _instance = null;
          throw;
        }
      }
      return _instance;
    }
  }

  private NSChatProxy()
  {
    // The library bytes come from the server config. When they are missing, no assembly is loaded
    // and mAsmFullName stays null, yet init still runs from Instance; it throws there, and Instance
    // keeps no half-built proxy.
    chatLibrary = AssetsHelper.Instance.SvConfig.socketCf.dynamicAssert;
    if (null != chatLibrary)
    {
      loadLibrary();
    }
  }

  public string AsmFullName
  {
    get
    {
      return mAsmFullName;
    }
  }

  /// <summary>
  /// Sets the int32.
  /// </summary>
  /// <param name="key">Key.</param>
  /// <param name="val">Value.</param>
  public void setInt32(string key, int val)
  {
    // Arguments are boxed into an object array in the order the library method declares its
    // parameters.
    mCachedSetInt32.Invoke(mCachedInstance, new object[] { key, val });
  }

  /// <summary>
  /// Gets the int32.
  /// </summary>
  /// <returns>The int32.</returns>
  /// <param name="key">Key.</param>
  public int getInt32(string key)
  {
    int val = 0;

    // The unboxing cast needs the library to return a boxed int.
    val = (int)mCachedGetInt32.Invoke(mCachedInstance, new object[] { key });
    return val;
  }

  /// <summary>
  /// Encrypts the keys.
  /// </summary>
  /// <returns>The keys.</returns>
  /// <param name="srcKey">Source key.</param>
  public uint[] encryptKeys(string srcKey)
  {
    uint[] eKeys = null;

    // DataCrypto stores the returned key array for each name and passes it back to encryptVar and
    // decryptVar.
    eKeys = (uint[])mCachedEncryptKeys.Invoke(mCachedInstance, new object[] { srcKey });
    return eKeys;
  }

  /// <summary>
  /// Encrypts the variable.
  /// </summary>
  /// <returns>The variable.</returns>
  /// <param name="ckeys">Ckeys.</param>
  /// <param name="val">Value.</param>
  public string encryptVar(uint[] ckeys, string val)
  {
    string data = null;

    data = (string)mCachedEncryptVar.Invoke(mCachedInstance, new object[] { ckeys, val });
    return data;
  }

  /// <summary>
  /// Decrypts the variable.
  /// </summary>
  /// <returns>The variable.</returns>
  /// <param name="ckeys">Ckeys.</param>
  /// <param name="data">Data.</param>
  public string decryptVar(uint[] ckeys, string data)
  {
    string val = null;

    val = (string)mCachedDecryptVar.Invoke(mCachedInstance, new object[] { ckeys, data });
    return val;
  }

  /// <summary>
  /// Sets the chat config.
  /// </summary>
  /// <param name="fieldName">Field name.</param>
  /// <param name="val">Value.</param>
  public void setChatConfig(string fieldName, object val)
  {
    FieldInfo fInfo = null;
    fInfo = RefHelper.Instance.getField(RefDefs.Cls_NSChatDefs, fieldName);
    // The target is null because NSChatDefs fields are static; FieldInfo.SetValue throws
    // ArgumentException when val's type doesn't fit the field.
    fInfo.SetValue(null, val);
  }

  /// <summary>
  /// Gets the chat config.
  /// </summary>
  /// <returns>The chat config.</returns>
  /// <param name="fieldName">Field name.</param>
  public object getChatConfig(string fieldName)
  {
    FieldInfo fInfo = null;
    fInfo = RefHelper.Instance.getField(RefDefs.Cls_NSChatDefs, fieldName);
    return fInfo.GetValue(null);
  }

  /// <summary>
  /// Sets the type of the message.
  /// </summary>
  /// <returns><c>true</c>, if message type was set, <c>false</c> otherwise.</returns>
  /// <param name="tp">Tp.</param>
  public bool setMessageType(Type tp)
  {
    bool res = false;
    MethodInfo mInfo = null;

    mInfo = RefHelper.Instance.getMethodInfo(RefDefs.Cls_NSReflector, RefDefs.M_setMessageType);
    // Invoked on the NSReflector singleton captured in setCachedRefs, which Instance always runs
    // before handing out the proxy.
    res = (bool)mInfo.Invoke(mObjReflector, new object[] { tp });
    return res;
  }

  /// <summary>
  /// Adds the type of the send.
  /// </summary>
  /// <returns><c>true</c>, if send type was added, <c>false</c> otherwise.</returns>
  /// <param name="protocol">Protocol.</param>
  /// <param name="tp">Tp.</param>
  public bool addSendType(short protocol, Type tp)
  {
    bool res = false;
    MethodInfo mInfo = null;

    mInfo = RefHelper.Instance.getMethodInfo(RefDefs.Cls_NSReflector, RefDefs.M_addSendType);
    res = (bool)mInfo.Invoke(mObjReflector, new object[] { protocol, tp });
    return res;
  }

  /// <summary>
  /// Adds the type of the send.
  /// </summary>
  /// <returns><c>true</c>, if send type was added, <c>false</c> otherwise.</returns>
  /// <param name="tp">Tp.</param>
  public bool addSendType(Type tp)
  {
    string name = tp.Name;
    // IndexOf accepts "Ccmd" anywhere in the name, but the number is always read from characters 4
    // to 8, so the prefix has to begin the name.
    if (-1 == name.IndexOf("Ccmd", StringComparison.Ordinal))
    {
      throw new Exception("The name not start with <Ccmd>.");
    }

    string strPID = name.Substring(4, 5);
    Int16 pID = Int16.Parse(strPID);
    // The round trip rejects text that parses but prints differently. "Ccmd01002" parses to 1002,
    // which prints as "1002" and throws, while "Ccmd12345" registers protocol 12345. Names shorter
    // than 9 characters throw from Substring, and values above 32767 throw from Int16.Parse.
    if (!strPID.Equals(pID.ToString(System.Globalization.CultureInfo.InvariantCulture)))
    {
      throw new Exception("It is not a number in the last five chars.");
    }

    return addSendType(pID, tp);
  }

  /// <summary>
  /// Adds the type of the recv.
  /// </summary>
  /// <returns><c>true</c>, if recv type was added, <c>false</c> otherwise.</returns>
  /// <param name="tp">Tp.</param>
  public bool addRecvType(Type tp)
  {
    Int16 pID = 0;
    string name = tp.Name;
    // Same rules as addSendType(Type), with "Scmd" in place of "Ccmd".
    if (-1 == name.IndexOf("Scmd", StringComparison.Ordinal))
    {
      throw new Exception("The name not start with <Scmd>.");
    }

    string strPID = name.Substring(4, 5);
    pID = Int16.Parse(strPID);
    if (!strPID.Equals(pID.ToString(System.Globalization.CultureInfo.InvariantCulture)))
    {
      throw new Exception("It is not a number in the last five chars.");
    }
    
    return addRecvType(pID, tp);
  }

  /// <summary>
  /// Adds the type of the recv.
  /// </summary>
  /// <returns><c>true</c>, if recv type was added, <c>false</c> otherwise.</returns>
  /// <param name="protocol">Protocol.</param>
  /// <param name="tp">Tp.</param>
  public bool addRecvType(short protocol, Type tp)
  {
    bool res = false;
    MethodInfo mInfo = null;

    mInfo = RefHelper.Instance.getMethodInfo(RefDefs.Cls_NSReflector, RefDefs.M_addRecvType);
    res = (bool)mInfo.Invoke(mObjReflector, new object[] { protocol, tp });
    return res;
  }

  /// <summary>
  /// Gets the log.
  /// </summary>
  /// <value>The log.</value>
  public string LogStr
  {
    get
    {
      string txt = string.Empty;
      // Read from the NSLog singleton on every access, so each call returns the library's current
      // text.
      txt = (string)mPropertyLog.GetValue(mObjLogInst, null);
      return txt;
    }
  }

  /// <summary>
  /// Gets the log err.
  /// </summary>
  /// <value>The log err.</value>
  public string LogErr
  {
    get
    {
      string err = string.Empty;
      err = (string)mPropertyErr.GetValue(mObjLogInst, null);
      return err;
    }
  }

	/// <summary>
	/// Cleans the log.
	/// </summary>
	public void clearLog()
	{
		MethodInfo mInfo = null;

		mInfo = RefHelper.Instance.getMethodInfo(RefDefs.Cls_NSLog, RefDefs.M_clearLog);
		// The argument array is null because clearLog takes no parameters.
		mInfo.Invoke(mObjLogInst, null);
	}

	/// <summary>
	/// Cleans the err.
	/// </summary>
	public void clearErr()
	{
		MethodInfo mInfo = null;

		mInfo = RefHelper.Instance.getMethodInfo(RefDefs.Cls_NSLog, RefDefs.M_clearErr);
		mInfo.Invoke(mObjLogInst, null);
	}

  /// <summary>
  /// Sets the cached references.
  /// </summary>
  private void setCachedRefs()
  {
    PropertyInfo pInfo = null;

    // Each Instance property is static, hence the null target; the objects returned are kept for
    // all later calls.
    pInfo = RefHelper.Instance.getPropertyInfo(RefDefs.Cls_MemCrypto, RefDefs.P_Instance);
    mCachedInstance = pInfo.GetValue(null, null);

    pInfo = RefHelper.Instance.getPropertyInfo(RefDefs.Cls_NSReflector, RefDefs.P_Instance);
    mObjReflector = pInfo.GetValue(null, null);

    pInfo = RefHelper.Instance.getPropertyInfo(RefDefs.Cls_NSLog, RefDefs.P_Instance);
    mObjLogInst = pInfo.GetValue(null, null);

    mPropertyLog = RefHelper.Instance.getPropertyInfo(RefDefs.Cls_NSLog, RefDefs.P_LogStr);
    mPropertyErr = RefHelper.Instance.getPropertyInfo(RefDefs.Cls_NSLog, RefDefs.P_ErrStr);

    // Caching these MethodInfos lets each DataCrypto get or set skip the RefHelper lookup.
    mCachedSetInt32 = RefHelper.Instance.getMethodInfo(RefDefs.Cls_MemCrypto, RefDefs.M_setInt32);
    mCachedGetInt32 = RefHelper.Instance.getMethodInfo(RefDefs.Cls_MemCrypto, RefDefs.M_getInt32);
    mCachedEncryptKeys = RefHelper.Instance.getMethodInfo(RefDefs.Cls_MemCrypto, RefDefs.M_encryptKeys);
    mCachedEncryptVar = RefHelper.Instance.getMethodInfo(RefDefs.Cls_MemCrypto, RefDefs.M_encryptVar);
    mCachedDecryptVar = RefHelper.Instance.getMethodInfo(RefDefs.Cls_MemCrypto, RefDefs.M_decryptVar);
  }

  /// <summary>
  /// Loads the library.
  /// </summary>
  private void loadLibrary()
  {
    // Assembly.Load(byte[]) loads the library from memory; RefHelper appends mAsmFullName to every
    // type name it resolves.
    mChatAsm = Assembly.Load(chatLibrary.bytes);
    mAsmFullName = mChatAsm.FullName;
  }

  /// <summary>
  /// Init this instance.
  /// </summary>
  private void init()
  {
    setCachedRefs();
    // Runs after setCachedRefs because setMessageType, called from SetConfig, invokes on the
    // captured NSReflector instance.
    SetConfig();
  }
  
  /// <summary>
  /// Sets the config.
  /// </summary>
  public void SetConfig()
  {
    // Copies the socketCf address, port and pack size into NSChatDefs static fields, then
    // registers NSMessage. Calling it again overwrites all three fields and registers NSMessage
    // once more.
    setChatConfig(RefDefs.F_REQUEST_SERVER, AssetsHelper.Instance.SvConfig.socketCf.socketIp);
    setChatConfig(RefDefs.F_REQUEST_PORT, AssetsHelper.Instance.SvConfig.socketCf.socketPort);
    setChatConfig(RefDefs.F_usedPackSize, AssetsHelper.Instance.SvConfig.socketCf.usedPackSize);
    setMessageType(typeof(NSMessage));
  }
}
