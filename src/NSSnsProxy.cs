/*
 * Loads the networking library from a TextAsset's bytes and drives it through reflection. Methods
 * of its Sns.NSSnsManager singleton are called by name, and static fields of Sns.NSSnsConfig are
 * read and written by name. Awake loads the assembly and sets the server URL, and Start registers
 * a heartbeat event and copies the other SnsConfig settings. Update feeds the library each frame's
 * delta time. NSSnsEvent builds its data objects through createSnsData, so every use depends on
 * the assembly loaded in Awake.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

///<summary>
/// Sns 动态库代理
/// 加载Sns库并通过反射调用其方法和配置
///<summary>
[ExecuteInEditMode]
public class NSSnsProxy : MonoBehaviour
{
    ///<summary>
    /// Sns动态库资源
    ///<summary>
    TextAsset snsLibrary;

    Assembly mSnsAsm;

    ///<summary>
    /// 已查找的配置字段缓存
    ///<summary>
    Hashtable mHsFields;

    ///<summary>
    /// 已查找的方法缓存
    ///<summary>
    Hashtable mHsMethods;

    object mSnsManager;
    Type mSnsDataType;
    Type mSnsConfigType;

    static NSSnsProxy _instance = null;

    public static NSSnsProxy Instance
    {
        get
        {
            if (null == _instance)
            {
                // Created through UISingletonManager and cached; IsCreated reports that manager's
                // flag, not whether this component exists.
                _instance = UISingletonManager.Instance.Singleton<NSSnsProxy>();
            }
            return _instance;
        }
    }

    public static bool IsCreated
    {
        get
        {
            return UISingletonManager.IsCreated;
        }
    }

    void Awake()
    {
        // Both caches must exist before any reflective call, and the assembly must be loaded
        // before setSnsConfig, because ConfigType resolves against mSnsAsm.
        if (!Application.isPlaying) return;
        DontDestroyOnLoad(gameObject);
        mHsFields = new Hashtable();
        mHsMethods = new Hashtable();
        snsLibrary = AssetsHelper.Instance.SvConfig.snsCf.dynamicAssert;
        if (null != snsLibrary)
        {
            loadLibrary();
            setSnsConfig("serverUrl", AssetsHelper.Instance.SvConfig.snsCf.snsUrl);
        }
    }

    void Start()
    {
        if (!Application.isPlaying || null == mSnsAsm) return;
        SnsHeartbeatEvent heartEvent = new SnsHeartbeatEvent();
        // One heartbeat object is created here and handed to the library.
        callSnsMethod("setHeartEvent", heartEvent);

        SnsConfig snsCf = AssetsHelper.Instance.SvConfig.snsCf;
        setSnsConfig("heartDelta", snsCf.snsHeartDelta);
        setSnsConfig("useZlib", snsCf.snsUseZlib);
        setSnsConfig("useMD5", snsCf.snsUseMD5);
        setSnsConfig("useHash", snsCf.snsUseHash);
        setSnsConfig("useQueue", snsCf.snsUseQueue);
        setSnsConfig("retryTimes", snsCf.snsRetryTimes);
        setSnsConfig("errorTimes", snsCf.snsErrorTimes);
        setSnsConfig("timeouts", snsCf.snsTimeouts);
    }

    void Update()
    {
        // With ExecuteInEditMode, Unity also calls this in the editor when the scene changes; the
        // library is pumped only in play mode.
        if (!Application.isPlaying || null == mSnsAsm) return;
        callSnsMethod("update", Time.deltaTime);
    }

    /// <summary>
    /// The error flag is true, so any call to this overload fails to compile.
    /// </summary>
    [Obsolete("Obsolete, please use addListener(NSSnsProxy.SnsReceived dlg, bool isTop = false)", true)]
    public void addListener(object obj, string method, bool isTop = false)
    {
        callSnsMethod("addListener", obj, method, isTop);
    }

    public void addListener(SnsReceived dlg, bool isTop = false)
    {
        callSnsMethod("addListener", dlg, isTop);
    }

    public void removeListener(SnsReceived dlg)
    {
        callSnsMethod("removeListener", dlg);
    }

    public void removeListener(object obj)
    {
        callSnsMethod("removeListener", obj);
    }

    public void SendHeartbeat()
    {
        callSnsMethod("SendHeartbeat");
    }

    ///<summary>
    /// 把事件加入发送队列
    ///<summary>
    public void addToSendQueue(NSSnsEvent evt)
    {
        callSnsMethod("addMessage", evt);
    }

    public void clearQueue()
    {
        callSnsMethod("clearQueue");
    }

    public void sendAllEventsImmediately()
    {
        callSnsMethod("sendAllEventsImmediately");
    }

    ///<summary>
    /// 合并所有未发送的事件并立即发送
    ///<summary>
    public void SendMergeEventsImmediately()
    {
        SendQuitAllEvents quitEvent = new SendQuitAllEvents();
        callSnsMethod("SendMergeEventsImmediately", quitEvent);
    }

    ///<summary>
    /// 创建Sns数据对象
    ///<summary>
    public object createSnsData()
    {
        // Typed object because NSSnsData exists only in the loaded assembly; NSSnsEvent reads its
        // fields by name.
        return Activator.CreateInstance(DataType);
    }

    ///<summary>
    /// 设置Sns库的静态配置字段
    ///<summary>
    public void setSnsConfig(string fieldName, object val)
    {
        FieldInfo field = null;
        // FieldInfo is cached by name, including a null result for an unknown name; SetValue(null,
        // ...) writes the static field.
        if (mHsFields.ContainsKey(fieldName))
        {
            field = mHsFields[fieldName] as FieldInfo;
        }
        else
        {
            field = ConfigType.GetField(fieldName);
            mHsFields[fieldName] = field;
        }
        field.SetValue(null, val);
    }

    ///<summary>
    /// 获取Sns库的静态配置字段
    ///<summary>
    public object getSnsConfig(string fieldName)
    {
        FieldInfo field = null;
        if (mHsFields.ContainsKey(fieldName))
        {
            field = mHsFields[fieldName] as FieldInfo;
        }
        else
        {
            field = ConfigType.GetField(fieldName);
            mHsFields[fieldName] = field;
        }
        return field.GetValue(null);
    }

    public string jsonEncode(object obj)
    {
        return callSnsMethod("jsonEncode", obj) as string;
    }

    public object jsonDecode(string str)
    {
        return callSnsMethod("jsonDecode", str);
    }

    public float NextMessageTime
    {
        get
        {
            // The returned value is unboxed, so the library must return exactly a float.
            return (float)callSnsMethod("NextMessageTime");
        }
    }

    public byte[] CompressString(string srcStr)
    {
        return callSnsMethod("compressString", srcStr) as byte[];
    }

    public string DecompressBytes(byte[] srcBytes)
    {
        return callSnsMethod("decompressBytes", new object[] { srcBytes }) as string;
    }

    public byte[] DecompressMemoryBytes(byte[] srcBts)
    {
        return callSnsMethod("DecompressMemoryBytes", new object[] { srcBts }) as byte[];
    }

    ///<summary>
    /// 调用Sns管理器的方法
    ///<summary>
    public object callSnsMethod(string methodName, params object[] args)
    {
        MethodInfo method = getSnsMethod(methodName);
        // Exceptions thrown inside the library arrive wrapped in TargetInvocationException.
        return method.Invoke(SnsManager, args);
    }

    MethodInfo getSnsMethod(string methodName)
    {
        MethodInfo method = null;
        if (mHsMethods.ContainsKey(methodName))
        {
            method = mHsMethods[methodName] as MethodInfo;
        }
        else
        {
            // GetMethod matches by name only and throws AmbiguousMatchException if the manager has
            // overloads of that name; the result is cached.
            method = SnsManager.GetType().GetMethod(methodName);
            mHsMethods[methodName] = method;
        }
        return method;
    }

    object SnsManager
    {
        get
        {
            if (mSnsManager == null)
            {
                // Resolved once from the loaded assembly's full name and the static Instance
                // property; ConfigType and DataType follow the same pattern.
                Type managerType = Type.GetType("Sns.NSSnsManager," + mSnsAsm.FullName);
                PropertyInfo instanceProperty = managerType.GetProperty("Instance");
                mSnsManager = instanceProperty.GetValue(null, null);
            }
            return mSnsManager;
        }
    }

    Type ConfigType
    {
        get
        {
            if (mSnsConfigType == null)
            {
                mSnsConfigType = Type.GetType("Sns.NSSnsConfig," + mSnsAsm.FullName);
            }
            return mSnsConfigType;
        }
    }

    Type DataType
    {
        get
        {
            if (mSnsDataType == null)
            {
                mSnsDataType = Type.GetType("Sns.NSSnsData," + mSnsAsm.FullName);
            }
            return mSnsDataType;
        }
    }

    void loadLibrary()
    {
        mSnsAsm = Assembly.Load(snsLibrary.bytes);
    }

    public void RegisterTypeParse(string tName, TypeParser dlg)
    {
        callSnsMethod("RegisterTypeParse", tName, dlg);
    }

    public int StopAutoUpdate
    {
        get
        {
            return (int)getSnsConfig("mStopAutoUpdate");
        }
        set
        {
            // Maps to the config field "mStopAutoUpdate", which must hold an int for the getter's
            // unboxing.
            setSnsConfig("mStopAutoUpdate", value);
        }
    }

    public int QueueCount
    {
        get
        {
            return (int)getSnsConfig("queueCount");
        }
    }

    void OnDestroy()
    {
        Debug.LogError("NSSnsProxy.OnDestroy!");
        if (!Application.isPlaying || null == mSnsAsm) return;
        // Queues an offline event, then sends everything pending at once.
        GameOfflineEvent offlineEvent = new GameOfflineEvent();
        addToSendQueue(offlineEvent);
        SendMergeEventsImmediately();
    }

    public delegate bool SnsReceived(object evt);
    public delegate object TypeParser(object obj);
}
