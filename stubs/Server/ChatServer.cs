// Stand-in for the game's servers: the socket server (login, heartbeat, resource audit, chat), framed as MemoryChat (MemoryChat/NSReflector.cs) writes it down.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Server
{
    /// <summary>
    /// Answers Ccmd10000/10011 (login, relogin) with Scmd10004/10011 code 0 (after a login, the --lua-cmd push), Ccmd10006 with
    /// Scmd10006, Ccmd20000 with Scmd20000 holding the player's gold and food; passes world chat
    /// (Ccmd30001) to every player as Scmd31001 and guild chat (Ccmd11100) to the guild's players
    /// as Scmd11150 (its last 50 kept, to a player joining the guild's chat, Ccmd11000/11010, as Scmd11000), a guild notice (a member joined, a challenge donated) to them as Scmd11151, the guild's red packet to a player joining its chat as Scmd11154, a soldier request to them as Scmd11152 and a sent soldier to its player as Scmd11112; Ccmd30020 gets the recent world chat; Ccmd10010 closes the connection. The HTTP API's horns go to every
    /// player (Global), a guild's invitation to the player invited (Invite).
    /// </summary>
    public sealed class ChatServer : IDisposable
    {
        /// <summary>The Lua chunk pushed to each player after its login (Scmd30666 "LuaCmd", the --lua-cmd setting), or null.</summary>
        public static string LuaCmd;

        /// <summary>Seconds after its login that each player is pushed the system's quit (Scmd30666 "quit", the --push-quit setting); below 0 none.</summary>
        public static double QuitAfter = -1;

        /// <summary>The guild's red packet still to grab (Api.OpenUnionRedPacket), or none.</summary>
        public Func<string, (string id, string uid, string name, int current, int max, string desc)?> UnionRedPacket;

        /// <summary>As NSChatDefs.usedPackSize: frames start with a 4-byte size, else a 2-byte one.</summary>
        public bool UsedPackSize = false;

        class Client
        {
            public TcpClient tcp;
            public Stream stream;
            public string uid = string.Empty;
            public string name = string.Empty;
            public string guild = string.Empty;
        }

        readonly TcpListener mListener;
        readonly Players mPlayers;
        readonly List<Client> mClients = new List<Client>();
        readonly List<byte[]> mWorldChat = new List<byte[]>();
        readonly Dictionary<string, List<byte[]>> mGuildChat = new Dictionary<string, List<byte[]>>();
        int mMessageId;

        public ChatServer(int port, Players players)
        {
            mPlayers = players;
            mListener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            mListener.Start();
            Task.Run(AcceptLoop);
        }

        public void Dispose()
        {
            mListener.Stop();
            lock (mClients)
            {
                foreach (Client c in mClients)
                {
                    c.tcp.Close();
                }
                mClients.Clear();
            }
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = await mListener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Client c = new Client { tcp = tcp, stream = tcp.GetStream() };
                lock (mClients)
                {
                    mClients.Add(c);
                }
                _ = Task.Run(() => ReadLoop(c));
            }
        }

        void ReadLoop(Client c)
        {
            try
            {
                byte[] head = new byte[UsedPackSize ? 4 : 2];
                while (true)
                {
                    c.stream.ReadExactly(head, 0, head.Length);
                    int size = UsedPackSize ? BinaryPrimitives.ReadInt32BigEndian(head) : BinaryPrimitives.ReadUInt16BigEndian(head);
                    byte[] frame = new byte[size];
                    c.stream.ReadExactly(frame, 0, size);
                    Reader r = new Reader(frame);
                    if (!Handle(c, r.Short(), r))
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (mClients)
            {
                mClients.Remove(c);
            }
            c.tcp.Close();
        }

        bool Handle(Client c, short protocol, Reader r)
        {
            switch (protocol)
            {
                case 10000:
                case 10011:
                    r.Short();
                    c.uid = r.Str();
                    c.name = r.Str();
                    Answer(c, protocol, protocol == 10000 ? (short)10004 : (short)10011, new Writer().Short(0));
                    if (LuaCmd != null && protocol == 10000)
                    {
                        Send(c, 30666, new Writer().Str("LuaCmd").Str(new JsonObject { ["action"] = LuaCmd }.ToJsonString()));
                        Console.WriteLine("Scmd30666 LuaCmd");
                    }
                    if (QuitAfter >= 0 && protocol == 10000)
                    {
                        System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(QuitAfter)).ContinueWith(_ =>
                        {
                            Send(c, 30666, new Writer().Str("quit").Str("{}"));
                            Console.WriteLine("Scmd30666 quit");
                        });
                    }
                    break;
                case 10006:
                    Answer(c, protocol, 10006, new Writer());
                    break;
                case 10010:
                    return false;
                case 11000:
                case 11010:
                    string guild = r.Str();
                    bool entering = c.guild != guild;
                    c.guild = guild;
                    // the guild's recent messages, to the player entering its chat (Scmd11000: chat, then no notices, soldiers, gold or red
                    // packets); a join again on the same connection (the client sends a second at a guild's join) brings none twice
                    Writer recent = new Writer().Short(0);
                    lock (mGuildChat)
                    {
                        List<byte[]> kept = entering ? mGuildChat.GetValueOrDefault(c.guild) ?? new List<byte[]>() : new List<byte[]>();
                        recent.Int(kept.Count);
                        kept.ForEach(m => recent.Bytes(m));
                    }
                    Answer(c, protocol, 11000, recent.Int(0).Int(0).Int(0).Int(0));
                    // the guild's red packet still to grab, to the player joining its chat (Scmd11154)
                    var pack = UnionRedPacket?.Invoke(c.guild);
                    if (pack != null)
                    {
                        Send(c, 11154, new Writer().Short(5).Int((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Str(pack.Value.uid).Str(pack.Value.name).Short(0).Str(pack.Value.id)
                            .Int(pack.Value.current).Int(pack.Value.max).Str(pack.Value.desc).Short(0).Short(0).Short(0).Int(0));
                        Console.WriteLine("Scmd11154 " + pack.Value.id);
                    }
                    break;
                case 11100:
                    GuildChat(c, r.Str());
                    break;
                case 20000:
                    Audit(c);
                    break;
                case 30001:
                    WorldChat(c, r.Short(), r.Short(), r.Str());
                    break;
                case 30020:
                    Writer all = new Writer();
                    lock (mWorldChat)
                    {
                        all.Int(mWorldChat.Count);
                        foreach (byte[] m in mWorldChat)
                        {
                            all.Bytes(m);
                        }
                    }
                    Answer(c, protocol, 30020, all);
                    break;
            }
            return true;
        }

        /// <summary>The audit list is taken; the answer holds the gold and food the server has for the player.</summary>
        void Audit(Client c)
        {
            int gold = 0;
            int food = 0;
            lock (mPlayers.Lock)
            {
                JsonObject p = mPlayers.ByUid(c.uid);
                if (p != null)
                {
                    gold = Api.Int(p["role"]["gold"]);
                    food = Api.Int(p["role"]["oil"]);
                }
            }
            Answer(c, 20000, 20000, new Writer().Int(gold).Int(food));
        }

        void WorldChat(Client c, short type, short color, string text)
        {
            Global(c.uid, c.name, c.guild, type, color, text);
            Answer(c, 30001, 30001, new Writer().Short(type).Short(0).Short(0));
        }

        /// <summary>A message of the world's (a world chat's or a horn's, of that type) to every player as Scmd31001, kept among the recent ones.</summary>
        public void Global(string uid, string name, string guild, short type, short color, string text)
        {
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Writer m = new Writer()
                .Short(type).Int(0).Short(0).Str(uid).Str(name).Short(color)
                .Str(guild).Str(string.Empty).Short(0).Short(0).Int(now)
                .Str(text).Str(Interlocked.Increment(ref mMessageId).ToString());
            lock (mWorldChat)
            {
                mWorldChat.Add(m.ToArray());
                if (mWorldChat.Count > 50)
                {
                    mWorldChat.RemoveAt(0);
                }
            }
            foreach (Client o in Others(null))
            {
                Send(o, 31001, m);
            }
        }

        void GuildChat(Client c, string text)
        {
            Console.WriteLine("Ccmd11100 " + (string.IsNullOrEmpty(c.guild) ? 1 : 0));
            if (string.IsNullOrEmpty(c.guild))
            {
                return;
            }
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Writer m = new Writer()
                .Short(4).Int(now).Str(c.uid).Str(c.name).Short(0)
                .Str(Interlocked.Increment(ref mMessageId).ToString()).Str(text)
                .Short(0).Short(0).Short(0).Int(0);
            lock (mGuildChat)
            {
                List<byte[]> kept = mGuildChat[c.guild] = mGuildChat.GetValueOrDefault(c.guild) ?? new List<byte[]>();
                kept.Add(m.ToArray());
                if (kept.Count > 50)
                {
                    kept.RemoveAt(0);
                }
            }
            foreach (Client o in Others(c.guild))
            {
                Send(o, 11150, m);
            }
        }

        /// <summary>A guild's invitation to the player uid, wherever it is connected, as Scmd11200 (the client then fetches its mail), and to
        /// the new chat's list as Scmd30010 of type 101 (a guild's invitation: the inviter, the guild and the text).</summary>
        public void Invite(string uid, string guildId, string guildName, int guildFlag, string inviterId, string inviterName)
        {
            JsonObject invitation = new JsonObject
            {
                ["id"] = Interlocked.Increment(ref mMessageId).ToString(), ["type"] = 101, ["send_ts"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                ["player_info"] = new JsonObject { ["uid"] = inviterId, ["nickname"] = inviterName },
                ["union_info"] = new JsonObject { ["union_id"] = guildId, ["union_flag"] = guildFlag, ["union_name"] = guildName },
                ["message_body"] = new JsonObject { ["bugle_remain"] = 0, ["message"] = inviterName + " invites you to " + guildName + "." },
            };
            foreach (Client o in Others(null).FindAll(o => o.uid == uid))
            {
                Send(o, 11200, new Writer().Str(guildId).Str(guildName).Str(inviterId).Str(inviterName));
                Send(o, 30010, new Writer().Short(101).Str(invitation.ToJsonString()));
                Console.WriteLine("Scmd30010 101");
            }
        }

        /// <summary>A member's soldier request (its room taken of all) to the guild's players as Scmd11152, the same message id for its updates.</summary>
        public void ArmyRequest(string guild, string uid, string name, string messageId, int cur, int max)
        {
            Writer m = new Writer()
                .Short(2).Int((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Str(uid).Str(name).Short(0).Str(messageId)
                .Int(cur).Int(max).Short(0).Short(0).Short(0).Int(0);
            foreach (Client o in Others(guild))
            {
                Send(o, 11152, m);
            }
        }

        /// <summary>A guild notice (op type, the member it is about, who did it) to the guild's players as Scmd11151, sent by the one who did it.</summary>
        public void GuildNotify(string guild, int opType, string targetUid, string targetName, string opUid, string opName)
        {
            Writer m = new Writer()
                .Short(3).Int((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()).Str(opUid).Str(opName).Short(0).Str(Interlocked.Increment(ref mMessageId).ToString())
                .Int(opType).Str(targetUid).Str(targetName).Str(opUid).Str(opName).Short(0).Short(0).Short(0).Int(0);
            foreach (Client o in Others(guild))
            {
                Send(o, 11151, m);
            }
            Console.WriteLine("Scmd11151 " + opType);
        }

        /// <summary>A soldier (avatar id, level) a member (name) sent, to the player uid's castle as Scmd11112.</summary>
        public void Donated(string uid, string from, string army, int level)
        {
            foreach (Client o in Others(null).FindAll(o => o.uid == uid))
            {
                Send(o, 11112, new Writer().Str(from).Str(army).Int(level));
            }
        }

        List<Client> Others(string guild)
        {
            lock (mClients)
            {
                return mClients.FindAll(o => guild == null || o.guild == guild);
            }
        }

        /// <summary>Answers a client's command, and prints the command and the result, 0 (done), one line a request.</summary>
        void Answer(Client c, short request, short protocol, Writer body)
        {
            Send(c, protocol, body);
            Console.WriteLine("Ccmd" + request + " 0");
        }

        void Send(Client c, short protocol, Writer body)
        {
            byte[] bts = body.ToArray();
            Writer frame = new Writer();
            if (UsedPackSize)
            {
                frame.Int(bts.Length + 2);
            }
            else
            {
                frame.Short((short)(ushort)(bts.Length + 2));
            }
            frame.Short(protocol).Bytes(bts);
            byte[] all = frame.ToArray();
            try
            {
                lock (c)
                {
                    c.stream.Write(all, 0, all.Length);
                }
            }
            catch (Exception)
            {
                c.tcp.Close();
            }
        }

        /// <summary>Big-endian fields, strings as an int32 byte count and UTF-8.</summary>
        class Writer
        {
            readonly MemoryStream mMs = new MemoryStream();

            public Writer Short(short v) { byte[] b = new byte[2]; BinaryPrimitives.WriteInt16BigEndian(b, v); mMs.Write(b, 0, 2); return this; }
            public Writer Int(int v) { byte[] b = new byte[4]; BinaryPrimitives.WriteInt32BigEndian(b, v); mMs.Write(b, 0, 4); return this; }
            public Writer Str(string s) { byte[] b = Encoding.UTF8.GetBytes(s ?? string.Empty); Int(b.Length); mMs.Write(b, 0, b.Length); return this; }
            public Writer Bytes(byte[] b) { mMs.Write(b, 0, b.Length); return this; }
            public byte[] ToArray() { return mMs.ToArray(); }
        }

        class Reader
        {
            readonly byte[] mBts;
            int mPos;

            public Reader(byte[] bts) { mBts = bts; }
            public short Short() { short v = BinaryPrimitives.ReadInt16BigEndian(mBts.AsSpan(mPos, 2)); mPos += 2; return v; }
            public int Int() { int v = BinaryPrimitives.ReadInt32BigEndian(mBts.AsSpan(mPos, 4)); mPos += 4; return v; }
            public string Str() { int n = Int(); string s = Encoding.UTF8.GetString(mBts, mPos, n); mPos += n; return s; }
        }
    }
}
