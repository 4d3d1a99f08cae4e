/*
 * The game's HTTP API library (MemorySns). NSSnsProxy loads it from the bytes of
 * ServerConfig.snsCf.dynamicAssert and calls it only by name: events are added to a queue, and
 * update, called every frame, sends them, reads the answers into each event's NSSnsData and hands
 * the event to its decode, then to the listeners and then to its OnReceived, all on the caller's thread.
 * The HTTP work itself runs in the background.
 *
 * Wire format (the server stand-in in stubs/Server speaks it too):
 * - Every request is an HTTP POST to NSSnsConfig.serverUrl whose body is the event's sendData as
 *   JSON in UTF-8: a Hashtable is an object, an ArrayList or other list an array, an enum its
 *   number, a type registered with RegisterTypeParse what its parser gives. A request that is not
 *   a login one carries the session from the last login answer in that object: "u" (string) and
 *   "t" (number).
 * - A merged request (SendMergeEventsImmediately) is the merge event's own sendData with
 *   "messages": [the sendData of each queued event, in queue order].
 * - useZlib: the body is zlib-compressed (RFC 1950) and marked Content-Encoding: deflate.
 *   useMD5: Content-MD5 holds the Base64 MD5 of the body as sent.
 *   useHash: X-Sns-Hash holds the lowercase hex MD5 of the UTF-8 text "u:t" followed by the body
 *   as sent (only once there is a session).
 * - The answer is HTTP 200 with the JSON object {"err": number, "msg": string, "data": object};
 *   when the request was compressed the answer is too, marked the same way, and it carries its
 *   Content-MD5 when the request did. err (0 when all is well) becomes the event's codeErr, msg its
 *   strErr, data its recvData. A merged answer's data holds "results": [one object per message,
 *   in order], which become those events' recvData.
 * - Anything else (no connection, a timeout, another status, a wrong MD5, no JSON object) is a
 *   failure: the request goes again, up to retryTimes times, each try with its own timeout from
 *   timeouts; then its event gets codeErr ERR_NETWORK and an empty recvData.
 * - compressString, decompressBytes and DecompressMemoryBytes use the same zlib format, which is
 *   also how the config tables are served.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Sns
{
    ///<summary>
    /// Sns manager: queue, sending, answers and listeners.
    ///<summary>
    public class NSSnsManager
    {
        ///<summary>
        /// codeErr of an event whose request got no answer after all its tries.
        ///<summary>
        public const int ERR_NETWORK = 5002;

        static NSSnsManager sInstance = null;

        public static NSSnsManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new NSSnsManager();
                }
                return sInstance;
            }
        }

        ///<summary>
        /// One event on its way.
        ///<summary>
        class Request
        {
            public object evt;
            public NSSnsData data;
            public float due;
            public int tries;
            public byte[] body;
            public List<Request> merged;

            public bool failed;
            public int err;
            public string msg;
            public Hashtable reply;
        }

        static readonly HttpClient sHttp = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };

        NSSnsJson mJson = new NSSnsJson();
        List<Request> mQueue = new List<Request>();
        ConcurrentQueue<Request> mDone = new ConcurrentQueue<Request>();
        int mInFlight = 0;

        List<Delegate> mTopListeners = new List<Delegate>();
        List<Delegate> mListeners = new List<Delegate>();

        object mHeartEvent = null;
        bool mHeartPending = false;
        UTRefer mUT = null;

        float mTime = 0f;
        float mLastSendTime = 0f;

        ///<summary>
        /// Queues an event; it goes once its msgDelta has passed and, with useQueue, the events
        /// before it have their answers.
        ///<summary>
        public void addMessage(object evt)
        {
            foreach (Request q in mQueue)
            {
                if (q.evt == evt)
                {
                    return;
                }
            }
            Request r = newRequest(evt);
            mQueue.Add(r);
            countQueue();
        }

        ///<summary>
        /// The event sent when nothing else was sent for heartDelta seconds.
        ///<summary>
        public void setHeartEvent(object evt)
        {
            mHeartEvent = evt;
        }

        ///<summary>
        /// Sends the heartbeat event ahead of the queue.
        ///<summary>
        public void SendHeartbeat()
        {
            if (mHeartEvent == null || mHeartPending)
            {
                return;
            }
            mHeartPending = true;
            Request r = newRequest(mHeartEvent);
            r.due = mTime;
            mQueue.Insert(0, r);
            countQueue();
        }

        ///<summary>
        /// A listener gets every answered event, top listeners first, each group in the order
        /// added; one that returns false stops the event there.
        ///<summary>
        public void addListener(Delegate dlg, bool isTop)
        {
            if (dlg == null || mTopListeners.Contains(dlg) || mListeners.Contains(dlg))
            {
                return;
            }
            if (isTop)
            {
                mTopListeners.Add(dlg);
            }
            else
            {
                mListeners.Add(dlg);
            }
        }

        ///<summary>
        /// Removes a listener, or every listener of an object.
        ///<summary>
        public void removeListener(object obj)
        {
            Predicate<Delegate> match = d => d.Equals(obj) || d.Target == obj;
            mTopListeners.RemoveAll(match);
            mListeners.RemoveAll(match);
        }

        ///<summary>
        /// Called every frame: hands on the answers that came, sends what is due and the heartbeat.
        ///<summary>
        public void update(float delta)
        {
            mTime += delta;

            Request r;
            while (mDone.TryDequeue(out r))
            {
                mInFlight--;
                countQueue();
                if (r.failed)
                {
                    if (r.tries <= NSSnsConfig.retryTimes)
                    {
                        if (r.tries >= NSSnsConfig.errorTimes)
                        {
                            call(r.evt, "OnRetry", r.tries);
                        }
                        post(r);
                        continue;
                    }
                    r.err = ERR_NETWORK;
                    r.reply = new Hashtable();
                }
                deliver(r);
            }

            if (mHeartEvent != null && !mHeartPending && NSSnsConfig.heartDelta > 0f
                && mTime - mLastSendTime >= NSSnsConfig.heartDelta)
            {
                SendHeartbeat();
            }

            if (NSSnsConfig.mStopAutoUpdate == 0)
            {
                pump(false);
            }
        }

        public string jsonEncode(object obj)
        {
            return mJson.encode(obj);
        }

        public object jsonDecode(string str)
        {
            return mJson.decode(str);
        }

        ///<summary>
        /// Drops the events not sent yet.
        ///<summary>
        public void clearQueue()
        {
            foreach (Request q in mQueue)
            {
                if (q.evt == mHeartEvent)
                {
                    mHeartPending = false;
                }
            }
            mQueue.Clear();
            countQueue();
        }

        ///<summary>
        /// Sends every queued event now, without waiting for their turn.
        ///<summary>
        public void sendAllEventsImmediately()
        {
            pump(true);
        }

        ///<summary>
        /// Sends every queued event now in one request, that of the merge event.
        ///<summary>
        public void SendMergeEventsImmediately(object evt)
        {
            Request m = newRequest(evt);
            m.merged = new List<Request>(mQueue);
            mQueue.Clear();
            ArrayList messages = new ArrayList();
            foreach (Request q in m.merged)
            {
                prepare(q);
                messages.Add(q.data.sendData);
            }
            prepare(m);
            m.data.sendData["messages"] = messages;
            send(m);
        }

        ///<summary>
        /// Seconds until the next request is due: the first queued event, else the heartbeat; -1
        /// when there is neither.
        ///<summary>
        public float NextMessageTime()
        {
            if (mQueue.Count > 0)
            {
                return Math.Max(0f, mQueue[0].due - mTime);
            }
            if (mHeartEvent != null && NSSnsConfig.heartDelta > 0f)
            {
                return Math.Max(0f, mLastSendTime + NSSnsConfig.heartDelta - mTime);
            }
            return -1f;
        }

        public byte[] compressString(string str)
        {
            return zip(Encoding.UTF8.GetBytes(str));
        }

        public string decompressBytes(byte[] bts)
        {
            return Encoding.UTF8.GetString(unzip(bts));
        }

        public byte[] DecompressMemoryBytes(byte[] bts)
        {
            return unzip(bts);
        }

        ///<summary>
        /// Values whose type has this name are written as the parser's result.
        ///<summary>
        public void RegisterTypeParse(string tName, Delegate dlg)
        {
            mJson.registerParser(tName, dlg);
        }

        // ------ internal ------ //

        Request newRequest(object evt)
        {
            Request r = new Request();
            r.evt = evt;
            r.data = dataOf(evt);
            r.due = mTime + r.data.msgDelta;
            return r;
        }

        void countQueue()
        {
            NSSnsConfig.queueCount = mQueue.Count + mInFlight;
        }

        void pump(bool all)
        {
            int i = 0;
            while (i < mQueue.Count)
            {
                if (!all && NSSnsConfig.useQueue && mInFlight > 0)
                {
                    break;
                }
                Request r = mQueue[i];
                if (!all && r.due > mTime)
                {
                    if (NSSnsConfig.useQueue)
                    {
                        break;
                    }
                    i++;
                    continue;
                }
                mQueue.RemoveAt(i);
                prepare(r);
                send(r);
            }
        }

        ///<summary>
        /// The event fills its sendData (encode), gets the session and hears it is going (OnSent).
        ///<summary>
        void prepare(Request r)
        {
            call(r.evt, "encode");
            if (!r.data.isLogin && mUT != null)
            {
                if (!r.data.sendData.ContainsKey("u"))
                {
                    r.data.sendData["u"] = mUT.snsU;
                }
                if (!r.data.sendData.ContainsKey("t"))
                {
                    r.data.sendData["t"] = mUT.snsT;
                }
            }
            call(r.evt, "OnSent");
        }

        void send(Request r)
        {
            r.body = Encoding.UTF8.GetBytes(mJson.encode(r.data.sendData));
            post(r);
        }

        void post(Request r)
        {
            List<float> timeouts = NSSnsConfig.timeouts;
            float timeout = (timeouts == null || timeouts.Count == 0) ? 15f : timeouts[Math.Min(r.tries, timeouts.Count - 1)];
            string url = NSSnsConfig.serverUrl;
            bool zlib = NSSnsConfig.useZlib;
            bool md5 = NSSnsConfig.useMD5;
            string hashKey = (NSSnsConfig.useHash && mUT != null) ? mUT.snsU + ":" + mUT.snsT.ToString(CultureInfo.InvariantCulture) : null;

            r.tries++;
            mInFlight++;
            mLastSendTime = mTime;
            countQueue();
            Task.Run(() => postAsync(r, url, zlib, md5, hashKey, timeout));
        }

        async Task postAsync(Request r, string url, bool zlib, bool md5, string hashKey, float timeout)
        {
            r.failed = true;
            try
            {
                byte[] payload = zlib ? zip(r.body) : r.body;
                using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
                using (HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    req.Content = new ByteArrayContent(payload);
                    req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                    if (zlib)
                    {
                        req.Content.Headers.ContentEncoding.Add("deflate");
                    }
                    if (md5)
                    {
                        req.Content.Headers.ContentMD5 = MD5.HashData(payload);
                    }
                    if (hashKey != null)
                    {
                        req.Headers.Add("X-Sns-Hash", sign(hashKey, payload));
                    }
                    using (HttpResponseMessage resp = await sHttp.SendAsync(req, cts.Token))
                    {
                        byte[] bts = await resp.Content.ReadAsByteArrayAsync(cts.Token);
                        if (resp.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            r.msg = "HTTP " + (int)resp.StatusCode;
                        }
                        else if (md5 && resp.Content.Headers.ContentMD5 != null
                            && !CryptographicOperations.FixedTimeEquals(resp.Content.Headers.ContentMD5, MD5.HashData(bts)))
                        {
                            r.msg = "The answer's MD5 does not match.";
                        }
                        else
                        {
                            if (resp.Content.Headers.ContentEncoding.Contains("deflate"))
                            {
                                bts = unzip(bts);
                            }
                            Hashtable env = mJson.decode(Encoding.UTF8.GetString(bts)) as Hashtable;
                            if (env == null)
                            {
                                r.msg = "The answer is no JSON object.";
                            }
                            else
                            {
                                r.err = Convert.ToInt32(env["err"], CultureInfo.InvariantCulture);
                                r.msg = env["msg"] as string;
                                r.reply = env["data"] as Hashtable;
                                if (r.reply == null)
                                {
                                    r.reply = new Hashtable();
                                }
                                r.failed = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                r.msg = e.Message;
            }
            mDone.Enqueue(r);
        }

        ///<summary>
        /// Puts the answer into the event, then calls its decode, the listeners and its OnReceived.
        ///<summary>
        void deliver(Request r)
        {
            if (r.evt == mHeartEvent)
            {
                mHeartPending = false;
            }
            if (r.data.isLogin && r.err == 0 && r.reply.ContainsKey("u") && r.reply.ContainsKey("t"))
            {
                mUT = new UTRefer();
                mUT.snsU = Convert.ToString(r.reply["u"], CultureInfo.InvariantCulture);
                mUT.snsT = Convert.ToInt32(r.reply["t"], CultureInfo.InvariantCulture);
            }
            r.data.recvData = r.reply;
            r.data.codeErr = r.err;
            r.data.strErr = r.msg ?? string.Empty;

            if (r.merged != null)
            {
                ArrayList results = r.reply["results"] as ArrayList;
                for (int i = 0; i < r.merged.Count; i++)
                {
                    Request q = r.merged[i];
                    q.err = r.err;
                    q.msg = r.msg;
                    q.reply = (results != null && i < results.Count ? results[i] as Hashtable : null) ?? new Hashtable();
                    deliver(q);
                }
            }

            call(r.evt, "decode");
            List<Delegate> listeners = new List<Delegate>(mTopListeners);
            listeners.AddRange(mListeners);
            foreach (Delegate dlg in listeners)
            {
                object goOn = invoke(dlg, r.evt);
                if (goOn is bool && !(bool)goOn)
                {
                    break;
                }
            }
            // the event's own callback last: it reads what the listeners (the managers) made of the answer
            call(r.evt, "OnReceived");
        }

        static NSSnsData dataOf(object evt)
        {
            for (Type t = evt.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField("snsData", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return (NSSnsData)f.GetValue(evt);
                }
            }
            throw new ArgumentException("The event has no snsData: " + evt.GetType().FullName);
        }

        static object call(object evt, string method, params object[] args)
        {
            MethodInfo m = evt.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            try
            {
                return m.Invoke(evt, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static object invoke(Delegate dlg, object arg)
        {
            try
            {
                return dlg.DynamicInvoke(arg);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static string sign(string hashKey, byte[] payload)
        {
            byte[] key = Encoding.UTF8.GetBytes(hashKey);
            byte[] all = new byte[key.Length + payload.Length];
            Buffer.BlockCopy(key, 0, all, 0, key.Length);
            Buffer.BlockCopy(payload, 0, all, key.Length, payload.Length);
            return Convert.ToHexString(MD5.HashData(all)).ToLowerInvariant();
        }

        static byte[] zip(byte[] bts)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal))
                {
                    z.Write(bts, 0, bts.Length);
                }
                return ms.ToArray();
            }
        }

        static byte[] unzip(byte[] bts)
        {
            using (MemoryStream src = new MemoryStream(bts))
            using (ZLibStream z = new ZLibStream(src, CompressionMode.Decompress))
            using (MemoryStream ms = new MemoryStream())
            {
                z.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
