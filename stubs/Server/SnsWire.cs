// Stand-in for the game's servers: the HTTP API's body format, as MemorySns (MemorySns/NSSnsManager.cs) writes it down.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Server
{
    /// <summary>
    /// A request body in, an answer body out: zlib when the request came with Content-Encoding:
    /// deflate, Content-MD5 checked and given back, X-Sns-Hash checked against the session.
    /// </summary>
    public static class SnsWire
    {
        /// <summary>err of an answer whose request's MD5 does not match its body (a data check error).</summary>
        public const int ErrDataCheck = 3903;

        /// <summary>err of an answer whose request has no valid session (the player logged in elsewhere).</summary>
        public const int ErrSession = 8001;

        public static byte[] Zip(byte[] bts)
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

        public static byte[] Unzip(byte[] bts)
        {
            using (ZLibStream z = new ZLibStream(new MemoryStream(bts), CompressionMode.Decompress))
            using (MemoryStream ms = new MemoryStream())
            {
                z.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>The request's JSON object, or null when its body is none.</summary>
        public static JsonObject ReadRequest(byte[] body, bool zlib)
        {
            try
            {
                return JsonNode.Parse(Encoding.UTF8.GetString(zlib ? Unzip(body) : body)) as JsonObject;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>True when there is no Content-MD5 or it is the body's.</summary>
        public static bool Md5Matches(byte[] body, string contentMd5)
        {
            if (string.IsNullOrEmpty(contentMd5))
            {
                return true;
            }
            try
            {
                return CryptographicOperations.FixedTimeEquals(Convert.FromBase64String(contentMd5), MD5.HashData(body));
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>The X-Sns-Hash the session (u, t) gives this body.</summary>
        public static string Sign(string u, int t, byte[] body)
        {
            byte[] key = Encoding.UTF8.GetBytes(u + ":" + t);
            byte[] all = new byte[key.Length + body.Length];
            Buffer.BlockCopy(key, 0, all, 0, key.Length);
            Buffer.BlockCopy(body, 0, all, key.Length, body.Length);
            return Convert.ToHexString(MD5.HashData(all)).ToLowerInvariant();
        }

        /// <summary>The answer envelope {err, msg, data} as bytes, compressed when asked.</summary>
        public static byte[] Answer(int err, string msg, JsonObject data, bool zlib)
        {
            JsonObject env = new JsonObject { ["err"] = err, ["msg"] = msg ?? string.Empty, ["data"] = data ?? new JsonObject() };
            byte[] bts = Encoding.UTF8.GetBytes(env.ToJsonString());
            return zlib ? Zip(bts) : bts;
        }
    }
}
