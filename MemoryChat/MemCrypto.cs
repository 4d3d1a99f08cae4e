using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace NSChat
{
  /// <summary>
  /// Keeps values masked in memory, so that a plain value is never stored: ints by name
  /// (setInt32, getInt32), and strings under a key array made from a name (encryptKeys,
  /// encryptVar, decryptVar; DataCrypto keeps its resource values this way). The masks come
  /// from a random seed drawn once a run.
  /// </summary>
  public class MemCrypto
  {
    private static MemCrypto _instance = null;
    public static MemCrypto Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new MemCrypto();
        }
        return _instance;
      }
    }

    private uint mSeed;
    private Dictionary<string, int> mInts = new Dictionary<string, int>();

    private MemCrypto()
    {
      mSeed = BitConverter.ToUInt32(RandomNumberGenerator.GetBytes(4), 0) | 1u;
    }

    public void setInt32(string key, int val)
    {
      mInts[key] = val ^ (int)maskOf(key);
    }

    /// <summary>
    /// 0 for a name never set.
    /// </summary>
    public int getInt32(string key)
    {
      int val;
      if (!mInts.TryGetValue(key, out val))
      {
        return 0;
      }
      return val ^ (int)maskOf(key);
    }

    /// <summary>
    /// Four key words made from the name and the run's seed.
    /// </summary>
    public uint[] encryptKeys(string srcKey)
    {
      uint[] keys = new uint[4];
      uint h = maskOf(srcKey);
      for (int i = 0; i < keys.Length; i++)
      {
        h = next(h ^ (uint)(i * 0x9E3779B9));
        keys[i] = h;
      }
      return keys;
    }

    public string encryptVar(uint[] ckeys, string val)
    {
      byte[] bts = Encoding.UTF8.GetBytes(val);
      mask(ckeys, bts);
      return Convert.ToBase64String(bts);
    }

    public string decryptVar(uint[] ckeys, string data)
    {
      byte[] bts = Convert.FromBase64String(data);
      mask(ckeys, bts);
      return Encoding.UTF8.GetString(bts);
    }

    /// <summary>
    /// XORs the bytes with a stream drawn from the keys; doing it twice gives the bytes back.
    /// </summary>
    private static void mask(uint[] ckeys, byte[] bts)
    {
      uint s = ckeys[0] ^ ckeys[1] ^ ckeys[2] ^ ckeys[3];
      for (int i = 0; i < bts.Length; i++)
      {
        if (i % 4 == 0)
        {
          s = next(s ^ ckeys[(i / 4) % 4]);
        }
        bts[i] ^= (byte)(s >> (8 * (i % 4)));
      }
    }

    private uint maskOf(string name)
    {
      uint h = 2166136261u ^ mSeed;
      foreach (char c in name)
      {
        h = (h ^ c) * 16777619u;
      }
      return next(h);
    }

    private static uint next(uint x)
    {
      if (x == 0)
      {
        x = 0x6D2B79F5u;
      }
      x ^= x << 13;
      x ^= x >> 17;
      x ^= x << 5;
      return x;
    }
  }
}
