/*
 * Keeps one client connection to the game server alive and routes its traffic. Awake registers the
 * message types with NSChatProxy and stores the default server address. Update then runs a
 * per-frame state machine held in mStatus: it creates the socket, waits for the connection, sends
 * heartbeats, detects timeouts, and steps through retry and reconnect. Socket callbacks feed back
 * into that state: a connection sends login or reconnect, and each received message goes either to
 * a delegate registered by id or, by reflection, to a public ScmdNNNNHandler method of this class.
 * Outgoing check commands are batched, so a new Ccmd20000 waits until the server answers with
 * Scmd20000 or the socket is cleared.
 */
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using System.Net.Sockets;
using UnityEngine;
using SgJson;
using protocol.s2c;
using protocol.c2s;
using Conf;
using LuaInterface;

public class SocketMessageCenter : MonoBehaviour
{
    #region Error Code
    /// <summary>
    /// Client-side error codes passed as the first argument of DalteRen.instance.MessageNeedReset.
    /// SERVER_CLOSE, SSO_ERROR and SOCKET_ERROR are chosen by Scmd10007Handler from the server's
    /// code. SOCKET_ERRTIMEOUT is used both by the offline state and by the disconnect codes 4 and
    /// 5.
    /// </summary>
    public const int SOCKET_ERROR = 40000;
    public const int SERVER_CLOSE = 9001;
    public const int SSO_ERROR = 8001;
    public const int TIME_ACCESS_PROTECT = 65535;
    public const int SOCKET_ERRTIMEOUT = 90000;
    public const int SOCKET_ERRLOSTCONNECT = 90001;
    #endregion

    #region Error Message from srv
    public const int DATA_CHECKERROR = -10000;
    public const int BLESSING_NOT_OPEN = -30001;        // blessing not open
    public const int BAG_IS_FULL = -30002;              // bag is full 
    public const int ITEM_CODE_NOT_EXIST = -30003;      // itemcode not exist
    public const int GUID_NOT_EXIST = -30004;           // guid not exist
    public const int NO_ENOUTH_RES = -30005;            // no enough resource
    public const int ADVANCE_IS_OPEN = -30006;          // advance is opens
    public const int QUALITY_1_CAN_NOT_TO_BAG = -30007; // quality = 1 can not to bag
    public const int PLACE_NOT_EXIST = -30008;          // place not exist
    public const int TARGET_OBJECT_POSITON_HAVE_BLESS_ITEM = -30009;
    public const int VIP_TIME_NO_ENOUGH = -30010;                       // vip time no enough
    public const int VIP_LEVEL_NO_ENOUGH = -30011;      // vip level no enough
    public const int HAVE_ANY_ITEM_IN_BAG = -30012;     // have anyitem in bag can not open vip blessing
    public const int TARGET_OBJECT_HAVE_SOME_TYPE = -30013;    // target object have some type blessing item
    public const int BAG_POSITION_IS_NOT_FREE = -30014;    // bag many positions is not free
    public const int POSITION_NOT_EXIST = -30015;    // when call target position is not exist
    public const int POSITION_DUPLICATE = -30016;    // position value duplicate
    public const int MAX_TARGET_LEVEL = -30017;    // target object is max level

    public const int CAN_NOT_SET_AVATAR = -39001;       //cannot set avatar
    public const int CAN_NOT_SET_FRAME = -39002;       //cannot set frame
    public const int CAN_NOT_SET_TITLE = -39003;       //cannot set title
    public const int CHANGE_NAME_REPEAT = -39004;       //name repeat

    public const int CHANGE_NAME_GEM_NO_ENOUGH = -39101; //gem not enough

    #endregion

    #region net err; call from lua
    public class NetErrData
    {
        /// <summary>
        /// Defaults used when the configured JSON cannot be decoded. These are seconds between
        /// heartbeats, seconds without a reply before one retry is counted, and how many counted
        /// retries make the socket an error.
        /// </summary>
        public float heartBeat = 30;
        public float timeOut = 15; // magic time;
        public int retryTimes = 3;
    }

    /// <summary>
    /// Holds the raw network-error JSON and parses it into NetErrData on first access.
    /// </summary>
    public class NetErrConf
    {
        public string jsonNetErr = string.Empty;

        private NetErrData mJsonData = null;

        /// <summary>
        /// Parses only once and caches the result, so a later change to jsonNetErr is not seen. If
        /// the text does not decode to a Hashtable, a default NetErrData (30, 15, 3) is used
        /// instead of failing.
        /// </summary>
        public NetErrData Data
        {
            get
            {
                if (mJsonData == null)
                {
                    Hashtable table = SgJson.RuntimeJSON.jsonDecode(jsonNetErr) as Hashtable;
                    if (table != null)
                    {
                        mJsonData = JsonDataReflector.Instance.getCustomObjectFromJsonData<NetErrData>(table);
                    }
                    else
                    {
                        mJsonData = new NetErrData();
                    }
                }
                return mJsonData;
            }
        }
    }
    #endregion

    /// <summary>
    /// Set only by the first instance to run Awake. Later instances leave it unchanged and register
    /// nothing.
    /// </summary>
    private static SocketMessageCenter _instance = null;

    public static SocketMessageCenter instance
    {
        get
        {
            return _instance;
        }
    }

    public TextAsset iniFile; // 设置服务器、端口和默认IP

    private RefSocket mRequestSocket;
    private RefSocket mGameSocket;

    /// <summary>
    /// States stepped through by Update. The first connect runs request or getServer, then
    /// gameReady, WaitConnected, gameConnected and normal. A failure runs error, retry,
    /// WaitingForReconnecting, reconnected and back to normal. offline, disconnect and
    /// NetworkUnreachable are side exits.
    /// </summary>
    private enum SK_STATUS
    {
        None = 0,
        request,
        getServer,
        gameReady,
        WaitConnected,
        gameConnected,
        normal,
        error,
        retry,
        WaitingForReconnecting,
        reconnected,
        offline,
        disconnect,
        NetworkUnreachable
    }
    /// <summary>
    /// A negative sentinel for mLastRecvSocketTime. isSocketTimeout treats any negative value as
    /// "no reply is awaited" and skips the timeout check.
    /// </summary>
    private const float MAX_PRE_TIME = -10; // 获取服务器最早连接上时间和数据包的时间

    /// <summary>
    /// Awake overwrites this with None, so nothing connects until CreateRequestSocket or another
    /// setter moves the state.
    /// </summary>
    private SK_STATUS mStatus = SK_STATUS.normal;

    private float mStartConnectTime;
    /// <summary>
    /// Updated by the heartbeat and by most send methods. Any send therefore pushes the next
    /// heartbeat back by a full heartBeat interval.
    /// </summary>
    private float mLastSendTime;
    /// <summary>
    /// Becomes true on the first Scmd10004 and is never cleared here. Heartbeats are sent only
    /// after that.
    /// </summary>
    private bool isLogin = false;

    private string playerID;
    private string playerName;


    private string mGameIp;

    private int mGamePort;

    /// <summary>
    /// The batch currently being filled. SendCheckCmdList sends it and replaces it with a fresh
    /// instance, so messages queued while waiting go into the next batch.
    /// </summary>
    private protocol.c2s.Ccmd20000 checkListCmd = new protocol.c2s.Ccmd20000();
    /// <summary>
    /// Acts as a gate: false while a sent batch awaits Scmd20000. It is reopened by that reply or
    /// by clearSocket.
    /// </summary>
    private bool canSendCheckCmdList = true;
    private int lastCheckGold;
    private int lastCheckFood;

    /// <summary>
    /// Seconds allowed for both the first connect (WaitConnected) and each reconnect attempt
    /// (WaitingForReconnecting) before trying again.
    /// </summary>
    private const float MaxReconnectTime = 10;

    /// <summary>
    /// Counts consecutive timeout windows without a heartbeat reply. It is reset by
    /// Scmd10006Handler and clearSocket.
    /// </summary>
    private int mRetryTimes = 0;
    private float mLastRecvSocketTime = MAX_PRE_TIME;

    private NetErrConf mNetCfg = null;

    private float mBeginReconnectTime = 0;
    /// <summary>
    /// Seconds of one outage after which each new retry also calls
    /// NSSnsProxy.Instance.SendHeartbeat.
    /// </summary>
    private const float MaxDiscntTime = 31;
    /// <summary>
    /// Realtime when the current outage's first retry happened. Zero means no outage; reconnected
    /// sets it back to zero.
    /// </summary>
    private float mBeginDiscntTime = 0;

    public bool ShowSocket = false;

    /// <summary>
    /// Ids registered here override the reflection-based ScmdNNNNHandler dispatch in
    /// chatReceivedArguments. The dictionary is created lazily by RegisterScmd.
    /// </summary>
    private Dictionary<short, Action<NSMessage>> mSocketDict;

    /// <summary>
    /// Must run before any socket is created: createGameSocket reads GAME_SERVER and GAME_PORT from
    /// NSChatProxy, and received types must be registered before they can be decoded.
    /// </summary>
    public void Awake()
    {
        // A second instance returns early and does nothing further.
        if (null != _instance)
        {
            return;
        }

        _instance = this;

        NSChatProxy.Instance.addSendType(typeof(Ccmd10000)); // 登录
        NSChatProxy.Instance.addSendType(typeof(Ccmd10001)); // 获取所有服列表
        NSChatProxy.Instance.addSendType(typeof(Ccmd10006)); // 心跳包
        NSChatProxy.Instance.addSendType(typeof(Ccmd10010)); //玩家断开连接
        NSChatProxy.Instance.addSendType(typeof(Ccmd11000)); // 玩家加入公会
        NSChatProxy.Instance.addSendType(typeof(Ccmd11100)); // 玩家发会话
        NSChatProxy.Instance.addSendType(typeof(Ccmd11110)); // 玩家请求军团
        NSChatProxy.Instance.addSendType(typeof(Ccmd11120)); // 玩家同意军团
        NSChatProxy.Instance.addSendType(typeof(Ccmd20000));

        NSChatProxy.Instance.addRecvType(typeof(Scmd10004)); // 登录成功
        NSChatProxy.Instance.addRecvType(typeof(Scmd10006)); // 接受服务器心跳
        NSChatProxy.Instance.addRecvType(typeof(Scmd10007)); // socket 错误
        NSChatProxy.Instance.addRecvType(typeof(Scmd11000));    // 公会聊天信息
        NSChatProxy.Instance.addRecvType(typeof(Scmd11001));    // 被同意入公会
        NSChatProxy.Instance.addRecvType(typeof(Scmd11100));    // 玩家会话
        NSChatProxy.Instance.addRecvType(typeof(Scmd11200));    // 收到公会邀请
		NSChatProxy.Instance.addRecvType(typeof(Scmd11110));    // 请求军队
		NSChatProxy.Instance.addRecvType(typeof(Scmd11120));    // 同意军队
		NSChatProxy.Instance.addRecvType(typeof(Scmd11112));    // 回复军队
		NSChatProxy.Instance.addRecvType(typeof(Scmd11150));    // 接受属性特殊通知
		NSChatProxy.Instance.addRecvType(typeof(Scmd11151));    // 接受公会特殊通知
		NSChatProxy.Instance.addRecvType(typeof(Scmd11152));	  // 接受护盾
        NSChatProxy.Instance.addRecvType(typeof(Scmd11153));    // 帝国挑战被攻击
		NSChatProxy.Instance.addRecvType(typeof(Scmd11154));	  // 世界频道
        NSChatProxy.Instance.addRecvType(typeof(Scmd10001));
        NSChatProxy.Instance.addRecvType(typeof(Scmd10040));

        NSChatProxy.Instance.addRecvType(typeof(Scmd11114));  // 主基地聊天变更的服务器广播

        // These four receive types are registered only when the server config uses packed sizes.
        // That matches sendRequest, which then asks for the server list with Ccmd10101 and gets
        // its reply through Scmd10101Handler.
        if (AssetsHelper.Instance.SvConfig.socketCf.usedPackSize)
        {
            NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd10101));
            NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd11010));
            NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd30001));
            NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31001));
        }

        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31002));
        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31003));

        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd20000));

        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31004));
        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31005));
        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31006));
        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31007));

        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd10051));

        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd10008));
        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd31111));
        NSChatProxy.Instance.addRecvType(typeof(protocol.s2c.Scmd30010));
        NSChatProxy.Instance.addSendType(typeof(Ccmd10010));
        NSChatProxy.Instance.addRecvType(typeof(Scmd10011));

        // Nothing connects until some caller moves the state away from None, for example
        // CreateRequestSocket.
        mStatus = SK_STATUS.None;

        ServerConfig sc = AssetsHelper.Instance.SvConfig;

        // These are the defaults from the server config. A server-list reply (Scmd10001 or
        // Scmd10101) overwrites both keys before the game socket is created.
        NSChatProxy.Instance.setChatConfig("GAME_SERVER", sc.socketCf.socketIp);
        NSChatProxy.Instance.setChatConfig("GAME_PORT", sc.socketCf.socketPort);
    }

    /// <summary>
    /// Called once per frame. Each branch moves mStatus at most one step, so a connect or a
    /// reconnect takes several frames.
    /// </summary>
    public void Update()
    {
        // Any error text collected by NSChatProxy is discarded every frame.
        if (NSChatProxy.Instance.LogErr.Length > 0)
        {
            NSChatProxy.Instance.clearErr();
        }

        switch (mStatus)
        {
            case SK_STATUS.None:
                break;
            case SK_STATUS.request:
                // The server-list request step is passed over, so the game socket is created on
                // the next frame from the current GAME_SERVER and GAME_PORT values.
                mStatus = SK_STATUS.gameReady; // skip;
                break;
            case SK_STATUS.getServer:

                // The request socket has done its job once the server list arrives, so it is
                // closed before the game socket is opened.
                clearRequestSocket();
                mStatus = SK_STATUS.gameReady;

                break;
            case SK_STATUS.gameReady:
                // Opens the socket with chatConnected as its connect callback, which sends the
                // login.
                createGameSocket();

                mStartConnectTime = Time.realtimeSinceStartup;
                mStatus = SK_STATUS.WaitConnected;

                // Turns off the reply timeout until the first heartbeat is sent.
                mLastRecvSocketTime = MAX_PRE_TIME;
                break;
            case SK_STATUS.WaitConnected:
                {
                    // The socket must be updated here for its connect callback (chatConnected) to
                    // fire and move the state to gameConnected.
                    if (mGameSocket != null)
                    {
                        mGameSocket.update();
                    }

                    float t = Time.realtimeSinceStartup - mStartConnectTime;

                    // After 10 seconds without a connection, the socket is dropped and a new one
                    // is created on the next frame via gameReady.
                    if (t > MaxReconnectTime)
                    {
                        clearSocket();
                        mStatus = SK_STATUS.gameReady; // connected timed out try 2 new.
                    }
                }
                break;
            case SK_STATUS.gameConnected:
                // Runs once after login is sent, so Lua listeners are attached to the new socket
                // before normal traffic.
                IxleRia.WoeLuaProxy.Instance.SetSocketListener();
                mStatus = SK_STATUS.normal;
                break;
            case SK_STATUS.normal:
                {
                    bool sokError = false; // socket error?

                    if (mGameSocket != null)
                    {
                        if (mGameSocket.Connected)
                        {
                            // With the default heartBeat of 30 and no other sends, a heartbeat
                            // goes out every 30 seconds. Before login, only the timer is reset.
                            if (Time.realtimeSinceStartup - mLastSendTime >= NetCfg.Data.heartBeat)
                            {
                                mLastSendTime = Time.realtimeSinceStartup;

                                if (isLogin)
                                {
                                    // Starts the reply timeout. A Scmd10006 reply sets this back
                                    // to the negative sentinel.
                                    mLastRecvSocketTime = Time.realtimeSinceStartup;
                                    Ccmd10006 cmd = new Ccmd10006();
                                    mGameSocket.sendMessage(cmd); // 发送心跳包 
                                }
                            }

                            // Worked example with defaults and no other sends: heartbeat at t=100,
                            // no reply. A retry is counted at about 115, the heartbeat at 130
                            // restarts the window, the second retry comes at about 145, and the
                            // heartbeat at 160 restarts it again. The third retry at about 175
                            // reaches retryTimes 3, so the state becomes error.
                            sokError = isSocketTimeout();
                        }
                        else 
                        {
                            // A socket that reports not connected counts as an error at once,
                            // without waiting for timeouts.
                            sokError = true;
                        }

                        // Pumps the socket even in the frame an error is found, so pending
                        // callbacks still run before the switch to error.
                        mGameSocket.update();
                    }

                    if (sokError)
                    {
                        mStatus = SK_STATUS.error;
                    }
                }
                break;

            case SK_STATUS.error:
                {
                    // error lasts one frame and only leads into retry.
                    mStatus = SK_STATUS.retry;
                }
                break;

            case SK_STATUS.retry:
                {
                    // Each retry throws away the old socket and its listener. The new one uses
                    // ReconnectConnected, which sends a reconnect request instead of a login.
                    clearSocket();
                    createGameSocket(ReconnectConnected);
                    mStatus = SK_STATUS.WaitingForReconnecting;
                    mBeginReconnectTime = Time.realtimeSinceStartup;
                    // Records the start of the outage only on its first retry. mBeginDiscntTime
                    // stays at zero until then and is reset to zero by reconnected.
                    if (mBeginDiscntTime < 1f)
                    {
                        mBeginDiscntTime = Time.realtimeSinceStartup;
                    }
                    // Example: the first retry is at t=200. Any retry after t=231, such as the one
                    // triggered by the 10-second reconnect timeout, also sends an SNS heartbeat.
                    if (Time.realtimeSinceStartup - mBeginDiscntTime > MaxDiscntTime)
                    {
                        NSSnsProxy.Instance.SendHeartbeat();
                    }
                }
                break;

            case SK_STATUS.WaitingForReconnecting:
                {
                    // With no socket there is nothing to wait on, so the state parks in
                    // NetworkUnreachable until a socket exists again.
                    if (mGameSocket == null)
                    {
                        mStatus = SK_STATUS.NetworkUnreachable;
                        break;
                    }
                    mGameSocket.update();
                    float t = Time.realtimeSinceStartup - mBeginReconnectTime;
                    // Each reconnect attempt gets 10 seconds. After that the state goes back to
                    // retry, which builds a new socket, with no limit on the number of attempts.
                    if (t > MaxReconnectTime)
                    {
                        mStatus = SK_STATUS.retry;  // connected timed out try 2 new.
                    }
                }
                break;

            case SK_STATUS.reconnected:
                // The outage is over, so the next outage's timer starts fresh.
                mBeginDiscntTime = 0f;
                IxleRia.WoeLuaProxy.Instance.SetSocketListener();
                mStatus = SK_STATUS.normal;
                break;
            case SK_STATUS.offline:
                clearSocket();
                // Goes back to request, then on through gameReady, so a fresh socket connects and
                // logs in. The game is asked to reset with the timeout code.
                mStatus = SK_STATUS.request;
                DalteRen.instance.MessageNeedReset(SOCKET_ERRTIMEOUT, SOCKET_ERRTIMEOUT);
                break;
            case SK_STATUS.disconnect:
                clearSocket();
                mStatus = SK_STATUS.None;
                break;
            // Leaves this state as soon as any socket exists. That covers a socket created outside
            // Update, such as by a retry driven by AsyncRetry.
            case SK_STATUS.NetworkUnreachable:
                if (null != mGameSocket)
                {
                    mStatus = SK_STATUS.normal;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Closes and drops the game socket and resets the timeout, retry counter and check-batch gate.
    /// The gate reset lets a batch left unanswered on the old socket be followed by a new one. If
    /// close throws, the socket is still dropped.
    /// </summary>
    public void clearSocket()
    {
        mLastRecvSocketTime = MAX_PRE_TIME;
        mRetryTimes = 0;
        canSendCheckCmdList = true;
        if (mGameSocket != null)
        {
            try
            {
                mGameSocket.removeListener(this);
                mGameSocket.close();
                mGameSocket = null;
            }
            catch (Exception)
            {
                mGameSocket = null;
            }
        }
    }
    /// <summary>
    /// Returns true only when a socket exists but is no longer connected; in that case it also
    /// schedules a retry. It returns false with no socket or with a live connection.
    /// </summary>
    public bool CheckSocketStatus()
    {
        if (mGameSocket == null)
        {
            return false;
        }

        if (!mGameSocket.Connected)
        {
			mStatus = SK_STATUS.retry;
            return true;
        }
        return false;
    }

    public void Destory()
    {
        clearSocket();
    }

    #region seckit interface
    /// <summary>
    /// Receive callback handed to RefSocket. It reads the message id from the public "protocol"
    /// field by reflection. Example: id 10006 with no registered delegate calls Scmd10006Handler.
    /// Always returns true.
    /// </summary>
    public bool chatReceivedArguments(object args, object theSocket)
    {
        short header = 0;

        header = (short)args.GetType().GetField("protocol").GetValue(args);

        // A delegate registered through RegisterScmd takes priority, and the reflection handler is
        // then not called for that id.
        if (hasRegister(header))
        {
            SendSmcd(header, args);
            return true;
        }

        // InvariantCulture keeps the digits of the method name the same on every device culture.
        string onFuncStr = "Scmd" + header.ToString(CultureInfo.InvariantCulture) + "Handler";

        MethodInfo method = null;

        method = GetType().GetMethod(onFuncStr);

        if (method != null)
        {
            ParameterInfo[] info = method.GetParameters();

            Type argType = args.GetType();

            // The handler runs only when its parameter type is exactly the message's runtime type.
            // Otherwise the message is silently dropped.
            if (info.Length <= 1 && info[0].ParameterType == argType)
            {
                method.Invoke(this, new object[] { args });
            }
        }

        return true;
    }

    /// <summary>
    /// Exception callback for the game socket. It logs the error, adding socket codes when the
    /// exception is a SocketException, then moves to retry after one second, whatever the current
    /// state.
    /// </summary>
    public void chatException(Exception err, string location, object theSocket)
    {
		SocketException se = err as SocketException;

		string msg = string.Format("socket msg:{0}", err.Message);
		if (se != null)
		{
			msg = string.Format("{0} code:{1}, scode:{2}, ncode{3}, from {4}", msg, se.ErrorCode, se.SocketErrorCode, se.NativeErrorCode, location);
		}
        Debug.LogError(msg);

        StartCoroutine(AsyncRetry(1f));
    }

    /// <summary>
    /// Connect callback used for first connections. It sends the server-list request if the state
    /// is still request; otherwise it sends the login (Ccmd10000) built from the stored player id
    /// and name and moves to gameConnected.
    /// </summary>
    public bool chatConnected(object theSocket)
    {
        if (mStatus == SK_STATUS.request)
        {
            sendRequest();
            return true;
        }

        if (NSChatProxy.Instance.LogErr.Length > 0)
        {
            NSChatProxy.Instance.clearErr();
        }

        Ccmd10000 cmd = new Ccmd10000();

        // Convert.ToInt16 throws if SITE_ID does not fit in a short.
        cmd.a_sn = Convert.ToInt16(PlayerManager.instance.Player.SITE_ID);
        cmd.b_acc_id = playerID;
        cmd.c_acc_name = playerName;

        SendLogin(cmd); // start login; 

        mStatus = SK_STATUS.gameConnected;

        return true;
    }

    #endregion

    /// <summary>
    /// Only stores the player identity and moves the state to request. Update and chatConnected
    /// later use these values for login and reconnect.
    /// </summary>
    public void CreateRequestSocket(string player_ID, string player_Name)
    {
        playerID = player_ID;
        playerName = player_Name;

        mStatus = SK_STATUS.request;
    }

    /// <summary>
    /// Does nothing when no game socket exists.
    /// </summary>
    public void SendLogin(protocol.c2s.Ccmd10000 cmd)
    {
        if (mGameSocket == null)
        {
            return;
        }
        mGameSocket.sendMessage(cmd);
    }

    /// <summary>
    /// Sends nothing when the player has no guild. The guild id is lower-cased before sending.
    /// </summary>
    public void SendJoinGuild()
    {
        if (!PlayerManager.instance.Player.GuildInfo.HasGuild)
        {
            return;
        }

        Ccmd11010 cmd = new Ccmd11010();

        cmd.a_guild_id = PlayerManager.instance.Player.GuildInfo.GuildID.ToLower();
        cmd.b_guild_name = PlayerManager.instance.Player.GuildInfo.GuildName;

        SendJoinGuild(cmd);
    }

    /// <summary>
    /// Also resets the heartbeat timer, since any send counts as recent activity.
    /// </summary>
    public void SendJoinGuild(protocol.c2s.Ccmd11010 cmd)
    {
        if (mGameSocket == null)
        {
            return;
        }
        mGameSocket.sendMessage(cmd);
        mLastSendTime = Time.realtimeSinceStartup;
    }

    public void sendLevelUp()
    {
        protocol.c2s.Ccmd10050 cmd = null;
        // Sends only when the connection is fully up (state normal).
        if (mGameSocket == null || mStatus != SK_STATUS.normal)
        {
            return;
        }

        int exp = PlayerManager.instance.Player.GetExp();
        cmd = new Ccmd10050();
        cmd.a_exp = exp;
        mGameSocket.sendMessage(cmd);
    }

    /// <summary>
    /// Asks the server to drop this connection. No local state changes here.
    /// </summary>
    public void SendKickUser()
    {
        Ccmd10010 cmd = null;
        if (mGameSocket == null)
        {
            return;
        }
        cmd = new Ccmd10010();
        mGameSocket.sendMessage(cmd); //请求服务器断开当前链接
    }

    public void SendJoinGuild(protocol.c2s.Ccmd11000 cmd)
    {
        mGameSocket.sendMessage(cmd);
        mLastSendTime = Time.realtimeSinceStartup;
    }

    public void SendChatMessage(protocol.c2s.Ccmd11100 cmd)
    {
        mGameSocket.sendMessage(cmd);
        mLastSendTime = Time.realtimeSinceStartup;
    }

    public void SendRequestArmy(protocol.c2s.Ccmd11110 cmd)
    {
        mGameSocket.sendMessage(cmd);
        mLastSendTime = Time.realtimeSinceStartup;
    }

    public void SendWorldChat(protocol.c2s.Ccmd30020 cmd)
    {
        if (mGameSocket == null)
        {
            return;
        }
        mGameSocket.sendMessage(cmd);
        mLastSendTime = Time.realtimeSinceStartup;
    }
    
    public void sendGlobalMessage(Ccmd30001 cmd)
    {
        mGameSocket.sendMessage(cmd);
        mLastSendTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Appends to the current batch and sends it at once only if no earlier batch is awaiting
    /// Scmd20000. Example: with a batch in flight, three more calls collect three messages into one
    /// Ccmd20000, which Scmd20000Handler sends.
    /// </summary>
    public void SendCheckCmdToStack(NSMessage cmd)
    {
        checkListCmd.addMessage(cmd);
        if (canSendCheckCmdList)
        {
            SendCheckCmdList();
        }
    }

    /// <summary>
    /// Closes the gate before sending and starts a new batch after. With no socket it returns
    /// early, keeping the messages queued and the gate open, so the next queued message sends them
    /// all together.
    /// </summary>
    private void SendCheckCmdList()
    {
        if (mGameSocket == null)
        {
            return;
        }
        canSendCheckCmdList = false;
        PlayerData pd = PlayerManager.instance.Player;
        // Gold and food are captured at send time so the server's answer can be compared with
        // these values in Scmd20000Handler.
        lastCheckGold = pd.GetGold();
        lastCheckFood = pd.GetFood();

        mGameSocket.sendMessage(checkListCmd);

        checkListCmd = new protocol.c2s.Ccmd20000();
    }

    /// <summary>
    /// Each of the following Send...Deal/Got/Cost/Collect methods only queues its command into the
    /// shared check batch.
    /// </summary>
    public void SendBuildingDeal(Ccmd20001 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendSoldierDeal(Ccmd20002 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendResearchDeal(Ccmd20003 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendBattleLoot(Ccmd20004 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendShopGot(Ccmd20005 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendNoviceTaskGot(Ccmd20006 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendFindOpponentCost(Ccmd20007 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendDailyLoginReward(Ccmd20008 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendResourceCollect(Ccmd20009 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendRewardInMailGot(Ccmd20010 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    public void SendCreateEmpireCost(Ccmd20011 cmd)
    {
        SendCheckCmdToStack(cmd);
    }

    /// <summary>
    /// Dispatched by reflection from chatReceivedArguments. Like the other new-chat handlers, it
    /// does nothing unless NewChat is on and the manager exists.
    /// </summary>
    public void Scmd31001Handler(Scmd31001 args)
    {
        // addrtf new
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && NewChatManagerV2.instance != null)
        {
            NewChatManagerV2.instance.AddGlobalMessage(args);
        }
    }

    public void Scmd30020Handler(Scmd30020 args)
    {
        // addrtf new
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && NewChatManagerV2.instance != null)
        {
            NewChatManagerV2.instance.AddGlobalMessage(args.world_messages);
        }
    }

    public void Scmd30001Handler(Scmd30001 args)
    {
        // addrtf new
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && NewChatManagerV2.instance != null)
        {
            NewChatManagerV2.instance.SendGlobalMsgSuccess(args);
        }
    }

    /// <summary>
    /// Skips the message when the assisted-text UI does not exist.
    /// </summary>
    public void Scmd31002Handler(Scmd31002 cmd)
    {
        if (null != UIAssistedText.sInstance)
        {
            UIAssistedText.sInstance.addPlayerText(cmd.Message);
        }
    }

    public void Scmd31003Handler(Scmd31003 cmd)
    {
        if (null != UIAssistedText.sInstance)
        {
            UIAssistedText.sInstance.addGmText(cmd.b_gm_message, cmd.a_last);
        }
    }

    public void Scmd31004Handler(Scmd31004 cmd)
    {
        if (null != UIAssistedText.sInstance)
        {
            UIAssistedText.sInstance.addPlayerText(cmd.Message);
        }
    }

    public void Scmd31005Handler(Scmd31005 cmd)
    {
        // addrtf.
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && NewChatManagerV2.instance != null)
        {
            NewChatManagerV2.instance.AddSystemMessage(cmd);
        }
    }

    /// <summary>
    /// Shows the GM message as a popup tip.
    /// </summary>
    public void Scmd31006Handler(Scmd31006 cmd)
    {
        DalteRen.instance.popupTips.PushTip(cmd.b_gm_message);
    }

    public void Scmd31007Handler(Scmd31007 cmd)
    {
        // addrtf.
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && NewChatManagerV2.instance != null)
        {
            NewChatManagerV2.instance.AddMessage(cmd);
        }
    }

    /// <summary>
    /// A heartbeat reply turns off the reply timeout and clears counted retries, so a single reply
    /// within the window cancels the path to error.
    /// </summary>
    public void Scmd10006Handler(Scmd10006 args)
    {
        mLastRecvSocketTime = MAX_PRE_TIME; //clear
        mRetryTimes = 0; // clear
    }

    /// <summary>
    /// Codes 4 and 5 reset with SOCKET_ERRTIMEOUT and the server code. 0 and 1 reset with
    /// SERVER_CLOSE or SSO_ERROR. 8 shows the anti-addiction message. 1001 reconnects through retry
    /// without a reset. Any other code resets with SOCKET_ERROR and the raw code.
    /// </summary>
    public void Scmd10007Handler(Scmd10007 args) // int a_code;//错误代码
    {
        string str = string.Format("socket error,type={0}", args.a_code);

        int[] DisConnectCodeSet = new int[] { 4, 5 };
        for (int i = 0; i < DisConnectCodeSet.Length; i++)
        {
            if (args.a_code == DisConnectCodeSet[i])
            {
                DalteRen.instance.MessageNeedReset(SOCKET_ERRTIMEOUT, args.a_code);
                return;
            }
        }
        
        if (args.a_code == 0)
        {
            DalteRen.instance.MessageNeedReset(SERVER_CLOSE, SERVER_CLOSE); // SocketMessageCenter.SERVER_CLOSE;
        }
        else if (args.a_code == 1)
        {
            DalteRen.instance.MessageNeedReset(SSO_ERROR, SSO_ERROR); // SocketMessageCenter.SSO_ERROR;
        }
        else if (args.a_code == 8)
        {
            string msg = LangMappingKeys.WM_AntiAddictionMoreTime;
            DalteRen.instance.AntiAddiction(msg);
        }
        else if (args.a_code == 1001)
        {
            mStatus = SK_STATUS.retry;
        }
        else
        {
            //需要考虑其他未知情况出错。
            DalteRen.instance.MessageNeedReset(SOCKET_ERROR, args.a_code);// SocketMessageCenter.SOCKET_ERROR
        }
    }

    /// <summary>
    /// Marks the session logged in whatever the code, which enables heartbeats. 0 is a normal
    /// login, -2 shows the anti-addiction text, and any other code is formatted into the
    /// frequent-login message. The guild join request is then sent.
    /// </summary>
    public void Scmd10004Handler(Scmd10004 args)
    {
        string msg = string.Empty;
        isLogin = true;
        if (DalteRen.instance != null)
        {
            switch (args.code)
            {
                case 0:
                    //normal, ignore
                    break;
                case -2:
                    //The user can no longer Login in anti-addiction
                    msg = LangMappingKeys.WM_AntiAddictionMoreTime;
                    DalteRen.instance.AntiAddiction(msg);
                    break;
                default:
                    //max login time
                    string StrFormat = LangMappingKeys.WM_LoginFrequently;
                    msg = string.Format(StrFormat, args.code);
                    DalteRen.instance.AntiAddiction(msg);
                    break;
            }
        }

        SendJoinGuild();  // login 会话 connected;
    }

    /// <summary>
    /// Routes the four message lists to the old or new chat manager depending on NewChat. Only the
    /// new manager also receives the red-packet list.
    /// </summary>
    public void Scmd11000Handler(Scmd11000 args)
    {
        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                ChatManager.instance.AddMessage(args.b_chat_messages, args.c_notify_messages, args.d_army_messages, args.e_money_messages);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.AddMessage(args.b_chat_messages, args.c_notify_messages, args.d_army_messages, args.e_money_messages, args.f_redpack_messages);
            }
        }
    }

    public void Scmd11200Handler(Scmd11200 args)
    {
        string message = LangMappingKeys.SCM_INVTEJOIN;
        string tips = string.Format(message, args.d_inviter_name);
        DalteRen.instance.popupTips.PushTip(tips);
        
        ///刷新邮件
        if (SnsGameManager.instance != null)
        {
            SnsGameManager.instance.UpdateAllMails();
        }
    }

    public void Scmd11110Handler(Scmd11110 args)
    {
    }

    public void Scmd11112Handler(Scmd11112 args)
    {
        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                // The army field is converted to an int and cast to WOEObjectID before it is
                // passed on.
                ChatManager.instance.SCMRecieveSoldier(args.a_from, (WOEObjectID)Convert.ToInt32(args.b_army), args.c_level);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.SCMRecieveSoldier(args.a_from, (WOEObjectID)Convert.ToInt32(args.b_army), args.c_level);
            }
        }
    }

    public void Scmd11154Handler(Scmd11154 args)
    {
        // The player name is constrained before either chat manager sees it. This also holds in
        // Scmd11152Handler, Scmd11151Handler and Scmd11150Handler.
        args.c1_player_name = DalteRen.instance.ConstrainPlayerName(args.c1_player_name);
        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                ChatManager.instance.AddMessage(args);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.AddMessage(args);
            }
        }
    }
	 

    //帝国挑战被攻击
    public void Scmd11152Handler(Scmd11152 args)
    {
        args.c1_player_name = DalteRen.instance.ConstrainPlayerName(args.c1_player_name);
        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                ChatManager.instance.AddMessage(args);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.AddMessage(args);
            }
        }
    }

    public void Scmd11151Handler(Scmd11151 args)
    {
        args.c1_player_name = DalteRen.instance.ConstrainPlayerName(args.c1_player_name);

        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            // Guild notices are shown only while the player still has a guild.
            if ((ChatManager.instance != null) && PlayerManager.instance.Player.GuildInfo.HasGuild)
            {
                ChatManager.instance.AddMessage(args);
            }
        }
        else
        {
            if ((NewChatManagerV2.instance != null) && PlayerManager.instance.Player.GuildInfo.HasGuild)
            {
                NewChatManagerV2.instance.AddMessage(args);
            }
        }

        //处理帝国挑战

        if (args.e_op_type == 20)
        {
            PlayerData pdata = PlayerManager.instance.Player;
            if (args.h_op_id != pdata.GUID)
            {
                pdata.GuildInfo.EmpireChallengeDonateCount++;
                //刷新帝国挑战界面
                EmpireAndRankUI empireUI = CocGameManager.instance.empireAndRankUI;
                switch (empireUI.UIState)
                {
                    case CocUIBase.State.Opening:
                    case CocUIBase.State.Opened:
                        switch (empireUI.CurrentPage)
                        {
                            case EmpireAndRankUI.Page.MyEmpire:     // My Empire
                            case EmpireAndRankUI.Page.EmpireChallenge:     // Empire Challenge
                            case EmpireAndRankUI.Page.EditEmpire:     // Empire Edit
                            case EmpireAndRankUI.Page.BannerSelection:     // Banner Selection
                                empireUI.SendMessage("OnCloseClick");
                                break;
                        }
                        break;
                }
                string tipStr = LangMappingKeys.IET_EMPIRECHALL_DONATEREP;
                DalteRen.instance.popupTips.PushTip("[BBAE09]" + args.i_op_name + "\n" + tipStr, 5);
            }
        }

    }

    public void Scmd11150Handler(Scmd11150 args)
    {
        args.c1_player_name = DalteRen.instance.ConstrainPlayerName(args.c1_player_name);

        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                ChatManager.instance.AddMessage(args);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.AddMessage(args);
            }
        }
    }

    /// <summary>
    /// Code 11 shows a tip, then clears guild info and leaves the empire castle. Code 12 only shows
    /// a promotion tip and returns before clearing. Any other code clears the guild and leaves the
    /// castle silently. Nothing happens without a GuildManager.
    /// </summary>
    public void Scmd11001Handler(Scmd11001 args)
    {
        if (GuildManager.instance != null)
        {
            if (args.a_code == 11)//被踢
            {
                string tischarap = LangMappingKeys.NT_LEFT;

                DalteRen.instance.popupTips.PushTip(tischarap);
            }
            else if (args.a_code == 12)//升职
            {
                string antiAddictionchar = LangMappingKeys.NT_PRMOTECAESAR;

                string jobchar = LangMappingKeys.IET_JOB_CAESAR;

                DalteRen.instance.popupTips.PushTip(String.Format(antiAddictionchar, jobchar));
                return;
            } 

            GuildManager.instance.ClearGuildInfo(PlayerManager.instance.Player);

            WOECamera.instance.buildSceneManager.empireCastle.Leave();
        }

    }

    /// <summary>
    /// Code 0 refreshes pay state, closes the shop UI and reloads VIP data. Any other code shows
    /// the failure tip with the shop name taken from the Lua proxy.
    /// </summary>
    public void Scmd10040Handler(Scmd10040 args)
    {
        string shopname = string.Empty;
        shopname = IxleRia.WoeLuaProxy.Instance.ShopName;
        string pmsg = LangMappingKeys.MSG_PURCHASESUCCESS;
        if (args.a_code == 0)
        {
            SnsGameManager.instance.SendNativePayNotify();  // 刷新ShopUI.cs
            CocGameManager.instance.buildUI.shopUI.OnCloseClick();
            VipManager.Instance.ReadVipData();
        }
        else
        {
            pmsg = LangMappingKeys.MSG_PURCHASEFAILD;
            DalteRen.instance.popupTips.PushTipDefault(string.Format(pmsg, shopname));
        }

    }

    /// <summary>
    /// Reopens the check-batch gate and sends whatever was queued while the previous batch was in
    /// flight.
    /// </summary>
    public void Scmd20000Handler(Scmd20000 args)
    {
        canSendCheckCmdList = true;

        if (lastCheckGold == args.a_currentGold && lastCheckFood != args.b_currentFood)
        {
        }

        if (checkListCmd.waitintCmdNum() > 0)
        {
            SendCheckCmdList();
        }
    }

    /// <summary>
    /// Picks the server-list request that matches the packed-size setting chosen in Awake.
    /// </summary>
    private void sendRequest()
    {
        if (AssetsHelper.Instance.SvConfig.socketCf.usedPackSize)
        {
            Ccmd10101 cmd = new Ccmd10101();
            mRequestSocket.sendMessage(cmd); // 获取所有服列表
        }
        else
        {
            Ccmd10001 cmd = new Ccmd10001();
            mRequestSocket.sendMessage(cmd); // 获取所有服列表
        }
    }

    /// <summary>
    /// Only the first server entry is used. Its address goes into NSChatProxy, where
    /// createGameSocket reads it. getServer then makes Update close the request socket and open the
    /// game socket.
    /// </summary>
    public void Scmd10001Handler(Scmd10001 args)
    {
        protocol.s2c.ServerList slist = args.serverList[0];


        mGameIp = slist.b_ip;
        mGamePort = slist.c_port;

        NSChatProxy.Instance.setChatConfig("GAME_SERVER", slist.b_ip);
        NSChatProxy.Instance.setChatConfig("GAME_PORT", slist.c_port);

        mStatus = SK_STATUS.getServer;
    }

    private void clearRequestSocket()
    {
        if (mRequestSocket != null)
        {
            mRequestSocket.removeListener(this);
            mRequestSocket.close();
            mRequestSocket = null;
        }
    }

    private void createGameSocket()
    {
        createGameSocket(chatConnected);
    }

    /// <summary>
    /// Each call makes a new RefSocket and wires this object's receive and exception callbacks plus
    /// the given connect callback. The connection is started from whatever GAME_SERVER and
    /// GAME_PORT hold at that moment.
    /// </summary>
    private void createGameSocket(RefDefs.DlgConnected ctFunc)
    {
        string socketIp = null;
        int socketPort = 0;

        socketIp = NSChatProxy.Instance.getChatConfig("GAME_SERVER") as string;
        socketPort = (int)NSChatProxy.Instance.getChatConfig("GAME_PORT");

        mGameSocket = new RefSocket();

        mGameSocket.AddListener(this, ctFunc, chatReceivedArguments, chatException);
        mGameSocket.connect(socketIp, socketPort);
    }

    /// <summary>
    /// Loaded once from GameplayConfManager on first use and cached.
    /// </summary>
    private NetErrConf NetCfg
    {
        get
        {
            if (mNetCfg == null)
            {
                mNetCfg = BaseConf<GameplayConfManager>.Instance.GetConfig<NetErrConf>();
            }

            return mNetCfg;
        }
    }

    /// <summary>
    /// Returns false while no reply is awaited (negative time). Otherwise each timeOut window
    /// without a reply counts one retry and restarts the window from now. It returns true once the
    /// count reaches retryTimes.
    /// </summary>
    private bool isSocketTimeout()
    {
        if (mLastRecvSocketTime < 0)
        {
            return false;
        }

        if (Time.realtimeSinceStartup - mLastRecvSocketTime > NetCfg.Data.timeOut)
        {
            mLastRecvSocketTime = Time.realtimeSinceStartup;
            mRetryTimes++;
            if (mRetryTimes >= NetCfg.Data.retryTimes)
            {
                return true;
            }
        }
        return false;
    }

    public void Scmd11114Handler(Scmd11114 args)
    {
        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                ChatManager.instance.updateActivePlayers(args);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.updateActivePlayers(args);
            }
        }
    }

    /// <summary>
    /// Packed-size counterpart of Scmd10001Handler: takes the first server, stores its address and
    /// moves to getServer.
    /// </summary>
    public void Scmd10101Handler(Scmd10101 args)
    {
        protocol.s2c.ServerList slist = args.a_serverList[0];
        mGameIp = slist.b_ip;
        mGamePort = slist.c_port;
        NSChatProxy.Instance.setChatConfig("GAME_SERVER", slist.b_ip);
        NSChatProxy.Instance.setChatConfig("GAME_PORT", slist.c_port);
        mStatus = SK_STATUS.getServer;
    }

    public void Scmd11010Handler(Scmd11010 args)
    {
        if (!Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            if (ChatManager.instance != null)
            {
                ChatManager.instance.AddMessage(args.b_chat_messages, args.c_notify_messages, args.d_army_messages, args.e_money_messages);
            }
        }
        else
        {
            if (NewChatManagerV2.instance != null)
            {
                NewChatManagerV2.instance.AddMessage(args.b_chat_messages, args.c_notify_messages, args.d_army_messages, args.e_money_messages, args.f_redpack_messages);
            }
        }
    }

    /// <summary>
    /// World-chat message types are registered only when NewChat is on. That setting is read from
    /// game data, so it cannot be done in Awake.
    /// </summary>
    public void GameDataLoaded()
    {
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat)
        {
            NSChatProxy.Instance.addSendType(typeof(Ccmd30001));	// 世界聊天
            NSChatProxy.Instance.addRecvType(typeof(Scmd31001));	// 世界聊天
            NSChatProxy.Instance.addRecvType(typeof(Scmd30001));
            NSChatProxy.Instance.addRecvType(typeof(Scmd30020));
        }
    }

    /// <summary>
    /// The tip shows the new value minus the current one, so it is worked out before the stored
    /// value is replaced. Example: current 100, new 80 gives -20, and then 80 is stored.
    /// </summary>
    public void Scmd10051Handler(Scmd10051 cmd)
    {
        string headChat = string.Empty;

        int AchievePoint = 0;
        PlayerData PlayerInfo = null;
        PlayerInfo = PlayerManager.instance.Player;
        AchievePoint = PlayerInfo.GetAcheivePoint();

        string str = LangMappingKeys.Pvp_LoseAcheiveHint;
        headChat = string.Format(str, cmd.a_NickName, (cmd.b_AchievePoint - AchievePoint));
        DalteRen.instance.popupTips.PushTip(headChat, Color.red, 5f);

        PlayerInfo.InitAcheivePoint(cmd.b_AchievePoint); // 更新成就点 
    }

    public void Scmd10008Handler(Scmd10008 cmd)
    {
        // Stored in a static field for BuildSceneManager to read later.
        BuildSceneManager.sAddictionCmd = cmd;
    }

    public void Scmd31111Handler(Scmd31111 cmd)
    {
    }

    /// <summary>
    /// Delays the retry so a socket exception does not start a reconnect in the same frame.
    /// </summary>
    IEnumerator AsyncRetry(float delay)
    {
        yield return new WaitForSeconds(delay);
        mStatus = SK_STATUS.retry;
    }

    /// <summary>
    /// Sends the reconnect request (Ccmd10011) with the same site id, account id and name used for
    /// login. Does nothing without a socket.
    /// </summary>
    public void SendReconnect()
    {
        if (mGameSocket == null)
        {
            return;
        }

        Ccmd10011 cmd = new Ccmd10011();

        cmd.a_sn = Convert.ToInt16(PlayerManager.instance.Player.SITE_ID);
        cmd.b_acc_id = playerID;
        cmd.c_acc_name = playerName;

        mGameSocket.sendMessage(cmd);
    }

    /// <summary>
    /// Any reply returns the state to normal. Code -1 also opens a dialog whose answer goes to
    /// NeedRelogin.
    /// </summary>
    public void Scmd10011Handler(Scmd10011 cmd)
    {
        mStatus = SK_STATUS.normal;
        if (cmd.a_code == -1)
        {
            DalteRen.instance.dialogUI.InitSimple(NeedRelogin, LangMappingKeys.WM_LagHint);
        }
    }

    /// <summary>
    /// Resets the game only when the dialog is confirmed.
    /// </summary>
    public void NeedRelogin(bool result)
    {
        if (result)
        {
            DalteRen.instance.GameReset(true);
        }
    }

    /// <summary>
    /// Connect callback used for retries. It sends the reconnect request, refreshes pay and VIP
    /// data, and moves to reconnected so Update re-attaches Lua listeners.
    /// </summary>
    public bool ReconnectConnected(object theSocket)
    {
        SendReconnect();
        SnsGameManager.instance.SendNativePayNotify();  //刷新ShopUI.cs
        VipManager.Instance.ReadVipData();
        mStatus = SK_STATUS.reconnected;
        return true;
    }

    string skStateStr = string.Empty;
    /// <summary>
    /// Debug overlay shown only when ShowSocket is set. The label shows the state captured on the
    /// last button press, not the live state.
    /// </summary>
    public void OnGUI()
    {
        if (!ShowSocket)
        {
            return;
        }

        Rect pos = new Rect(Screen.width - 200, 0,200,30);

        Color backup = GUI.color;
        GUI.color = Color.red;
        GUI.Label(pos, skStateStr);
        GUI.color = backup;

        pos.y += 30;

        pos.height = 80;

        if (GUI.Button(pos, "SocketState"))
        {
            skStateStr = mStatus.ToString();
        }

    }

    /// <summary>
    /// Forces the retry path on the next Update, dropping the current socket.
    /// </summary>
    public void SetReconnect()
    {
        mStatus = SK_STATUS.retry;
    }

    #region scmd dictionary

    /// <summary>
    /// The first delegate registered for an id stays. Later registrations for the same id are
    /// ignored until RemoveScmd removes it.
    /// </summary>
    public void RegisterScmd(short id, Action<NSMessage> dlg)
    {
        if (mSocketDict == null)
        {
            mSocketDict = new Dictionary<short, Action<NSMessage>>();
        }

        if (!mSocketDict.ContainsKey(id))
        {
            mSocketDict.Add(id, dlg);
        }
    }

    public void RemoveScmd(short id)
    {
        if (mSocketDict == null)
        {
            return;
        }

        if (mSocketDict.ContainsKey(id))
        {
            mSocketDict.Remove(id);
        }
    }

    private bool hasRegister(short id)
    {
        if (mSocketDict == null)
        {
            return false;
        }

        if (mSocketDict.ContainsKey(id))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Called only after hasRegister has confirmed the id exists.
    /// </summary>
    private void SendSmcd(short id, object msg)
    {
        mSocketDict[id](msg as NSMessage);
    }

    #endregion

    internal RefSocket GameSocket
    {

        get
        {
            return mGameSocket;
        }
    }

    public void Scmd30010Handler(protocol.s2c.Scmd30010 args)
    {
        if (Conf.BaseConf<GameSettingsConfManager>.Instance.NewChat && NewChatManagerV2.instance != null)
        {
            NewChatManagerV2.instance.AddMessage(args.GetMessageData());
        }
    }

    #region public function
    /// <summary>
    /// Moves to disconnect, which closes the socket on the next Update and parks the state in None.
    /// </summary>
    [NoToLua]
    public void SetDisconnect()
    {
        mStatus = SK_STATUS.disconnect;
    }

    /// <summary>
    /// Only the 30010 registration is removed when this object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        RemoveScmd(30010);
    }

    #endregion
}
