/*
 * Base class that keeps named integers only as encrypted strings, using the runtime-loaded library
 * through NSChatProxy. Each name gets its key array once, on its first setInt. Every later set
 * re-encrypts the value with those keys, and getInt decrypts the text and parses it back.
 */
using System;
using System.Collections;

public class DataCrypto
{
  private int rndCode;
  private Hashtable mCryptos;

  /// <summary>
  /// Initializes a new instance of the <see cref="DataCrypto"/> class.
  /// </summary>
  protected DataCrypto()
  {
    // Range's int overload excludes the upper bound, so the suffix is 100 to 99999; with 4321, the
    // name "gold" is stored under "gold4321".
    rndCode = UnityEngine.Random.Range(100, 100000);
    mCryptos = new Hashtable();
  }

  /// <summary>
  /// Gets the int.
  /// </summary>
  /// <returns>The int.</returns>
  /// <param name="key">Key.</param>
  protected int getInt(string key)
  {
    int val = 0;
    string str = null;
    string sKey = null;
    CDefs def = null;
    sKey = key + rndCode.ToString();
    // A name that was never set reads as 0, so addInt on a fresh name simply stores aVal.
    if (mCryptos.ContainsKey(sKey))
    {
      def = mCryptos[sKey] as CDefs;
      str = NSChatProxy.Instance.decryptVar(def.cKeys, def.cData);
      val = int.Parse(str);
    }
    return val;
  }

  /// <summary>
  /// Adds the int.
  /// </summary>
  /// <param name="key">Key.</param>
  /// <param name="aVal">A value.</param>
  protected void addInt(string key, int aVal)
  {
    int val = 0;
    val = getInt(key);
    // Under default unchecked int arithmetic the sum wraps on overflow.
    val += aVal;
    setInt(key, val);
  }

  /// <summary>
  /// Sets the int.
  /// </summary>
  /// <param name="key">Key.</param>
  /// <param name="val">Value.</param>
  protected void setInt(string key, int val)
  {
    CDefs def = null;
    string str = null;
    string sKey = null;
    sKey = key + rndCode.ToString();
    if (mCryptos.ContainsKey(sKey))
    {
      def = mCryptos[sKey] as CDefs;
    }
    else
    {
      def = new CDefs();
      def.cKeys = NSChatProxy.Instance.encryptKeys(sKey);
      mCryptos.Add(sKey, def);
    }

    str = val.ToString();
    def.cData = NSChatProxy.Instance.encryptVar(def.cKeys, str);
  }

  /// <summary>
  /// The crypto defs.
  /// </summary>
  private class CDefs
  {
    /// <summary>
    /// The encrypt key.
    /// </summary>
    public uint[] cKeys;

    /// <summary>
    /// The encrypt data.
    /// </summary>
    public string cData;
  }
}
