/*
 * Wire format of the game's socket (the server stand-in in stubs/Server speaks it too). Every
 * integer is big-endian.
 *
 *   frame    = size protocol body
 *   size     : the byte count of protocol and body; 4 bytes (int32) when NSChatDefs.usedPackSize,
 *              else 2 bytes (uint16)
 *   protocol : int16, the message's protocol field (10000 for Ccmd10000, 10004 for Scmd10004...)
 *   body     : the message's public instance fields less the message type's own (protocol and
 *              buffer), in the ordinal order of their names (a_sn, b_acc_id, c_acc_name, d_tick),
 *              each written by its declared type:
 *     short                    2 bytes
 *     int                      4 bytes
 *     string                   int32 byte count, then the UTF-8 bytes; null goes as ""
 *     T[] or List<T>           int32 count, then each element; null goes as empty
 *     the message type itself  (an element of List<NSMessage>) int16 protocol, then that
 *                              message's fields
 *     any other class          its fields, in the same order; null goes as a blank one
 *
 * A received frame becomes an object of the type registered with addRecvType (or addSendType)
 * for its protocol, with protocol set and buffer holding the body; a frame of an unknown protocol
 * is logged to NSLog's ErrStr and skipped. Sending needs no registration: the message's own type
 * gives its fields.
 */
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace NSChat
{
  /// <summary>
  /// Knows the message types and turns messages into frames and frames into messages.
  /// </summary>
  public class NSReflector
  {
    private static NSReflector _instance = null;
    public static NSReflector Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new NSReflector();
        }
        return _instance;
      }
    }

    private Type mMessageType;
    private FieldInfo mProtocolField;
    private FieldInfo mBufferField;
    private Dictionary<short, Type> mSendTypes = new Dictionary<short, Type>();
    private Dictionary<short, Type> mRecvTypes = new Dictionary<short, Type>();
    private Dictionary<Type, FieldInfo[]> mLayouts = new Dictionary<Type, FieldInfo[]>();

    /// <summary>
    /// The base type of every message, whose protocol and buffer fields frame the others.
    /// </summary>
    public bool setMessageType(Type tp)
    {
      lock (this)
      {
        mMessageType = tp;
        mProtocolField = tp.GetField("protocol");
        mBufferField = tp.GetField("buffer");
        mLayouts.Clear();
        return mProtocolField != null;
      }
    }

    /// <summary>
    /// False when the protocol already has this type.
    /// </summary>
    public bool addSendType(short protocol, Type tp)
    {
      return add(mSendTypes, protocol, tp);
    }

    public bool addRecvType(short protocol, Type tp)
    {
      return add(mRecvTypes, protocol, tp);
    }

    private bool add(Dictionary<short, Type> types, short protocol, Type tp)
    {
      lock (this)
      {
        Type old;
        if (types.TryGetValue(protocol, out old) && old == tp)
        {
          return false;
        }
        types[protocol] = tp;
        return true;
      }
    }

    /// <summary>
    /// The whole frame of a message.
    /// </summary>
    internal byte[] encode(object msg)
    {
      lock (this)
      {
        MemoryStream body = new MemoryStream();
        writeFields(body, msg);
        short protocol = (short)mProtocolField.GetValue(msg);
        int size = 2 + (int)body.Length;
        MemoryStream frame = new MemoryStream();
        if (NSChatDefs.usedPackSize)
        {
          writeInt(frame, size, 4);
        }
        else
        {
          if (size > ushort.MaxValue)
          {
            throw new InvalidDataException("The message is too long for a 2-byte size: " + msg.GetType().Name);
          }
          writeInt(frame, size, 2);
        }
        writeInt(frame, protocol, 2);
        body.WriteTo(frame);
        return frame.ToArray();
      }
    }

    /// <summary>
    /// The message of a frame's protocol and body, or null when the protocol is unknown.
    /// </summary>
    internal object decode(short protocol, byte[] body)
    {
      lock (this)
      {
        Type tp = typeOf(protocol);
        if (tp == null)
        {
          return null;
        }
        int pos = 0;
        object msg = readObject(tp, body, ref pos);
        mProtocolField.SetValue(msg, protocol);
        if (mBufferField != null)
        {
          mBufferField.SetValue(msg, body);
        }
        return msg;
      }
    }

    private Type typeOf(short protocol)
    {
      Type tp;
      if (mRecvTypes.TryGetValue(protocol, out tp) || mSendTypes.TryGetValue(protocol, out tp))
      {
        return tp;
      }
      return null;
    }

    private FieldInfo[] layoutOf(Type tp)
    {
      FieldInfo[] fields;
      if (!mLayouts.TryGetValue(tp, out fields))
      {
        List<FieldInfo> lst = new List<FieldInfo>();
        foreach (FieldInfo f in tp.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
          if (mMessageType != null && f.DeclaringType.IsAssignableFrom(mMessageType))
          {
            continue;
          }
          lst.Add(f);
        }
        lst.Sort((a, b) =>
        {
          int c = string.CompareOrdinal(a.Name, b.Name);
          return c != 0 ? c : depthOf(a.DeclaringType).CompareTo(depthOf(b.DeclaringType));
        });
        fields = lst.ToArray();
        mLayouts[tp] = fields;
      }
      return fields;
    }

    private static int depthOf(Type tp)
    {
      int d = 0;
      for (Type t = tp; t != null; t = t.BaseType)
      {
        d++;
      }
      return d;
    }

    #region write
    private void writeFields(MemoryStream ms, object obj)
    {
      foreach (FieldInfo f in layoutOf(obj.GetType()))
      {
        writeValue(ms, f.FieldType, f.GetValue(obj));
      }
    }

    private void writeValue(MemoryStream ms, Type tp, object val)
    {
      if (tp == typeof(short))
      {
        writeInt(ms, (short)val, 2);
      }
      else if (tp == typeof(int))
      {
        writeInt(ms, (int)val, 4);
      }
      else if (tp == typeof(string))
      {
        byte[] bts = Encoding.UTF8.GetBytes((string)val ?? string.Empty);
        writeInt(ms, bts.Length, 4);
        ms.Write(bts, 0, bts.Length);
      }
      else if (tp.IsArray || isList(tp))
      {
        Type eType = tp.IsArray ? tp.GetElementType() : tp.GetGenericArguments()[0];
        IList lst = (IList)val;
        writeInt(ms, lst == null ? 0 : lst.Count, 4);
        if (lst != null)
        {
          foreach (object e in lst)
          {
            writeValue(ms, eType, e);
          }
        }
      }
      else if (tp == mMessageType)
      {
        writeInt(ms, (short)mProtocolField.GetValue(val), 2);
        writeFields(ms, val);
      }
      else if (tp.IsClass)
      {
        writeFields(ms, val ?? Activator.CreateInstance(tp));
      }
      else
      {
        throw new NotSupportedException("No wire form for " + tp.Name);
      }
    }

    private static void writeInt(MemoryStream ms, long val, int size)
    {
      byte[] bts = new byte[8];
      BinaryPrimitives.WriteInt64BigEndian(bts, val);
      ms.Write(bts, 8 - size, size);
    }
    #endregion write

    #region read
    private object readObject(Type tp, byte[] bts, ref int pos)
    {
      object obj = Activator.CreateInstance(tp);
      foreach (FieldInfo f in layoutOf(tp))
      {
        f.SetValue(obj, readValue(f.FieldType, bts, ref pos));
      }
      return obj;
    }

    private object readValue(Type tp, byte[] bts, ref int pos)
    {
      if (tp == typeof(short))
      {
        return unchecked((short)readInt(bts, ref pos, 2));
      }
      if (tp == typeof(int))
      {
        return unchecked((int)readInt(bts, ref pos, 4));
      }
      if (tp == typeof(string))
      {
        int len = (int)readInt(bts, ref pos, 4);
        need(bts, pos, len);
        string str = Encoding.UTF8.GetString(bts, pos, len);
        pos += len;
        return str;
      }
      if (tp.IsArray || isList(tp))
      {
        Type eType = tp.IsArray ? tp.GetElementType() : tp.GetGenericArguments()[0];
        int count = (int)readInt(bts, ref pos, 4);
        if (count < 0 || count > bts.Length - pos)
        {
          throw new InvalidDataException("Bad count " + count);
        }
        IList lst = tp.IsArray ? (IList)Array.CreateInstance(eType, count) : (IList)Activator.CreateInstance(tp);
        for (int i = 0; i < count; i++)
        {
          object e = readValue(eType, bts, ref pos);
          if (tp.IsArray)
          {
            lst[i] = e;
          }
          else
          {
            lst.Add(e);
          }
        }
        return lst;
      }
      if (tp == mMessageType)
      {
        short protocol = unchecked((short)readInt(bts, ref pos, 2));
        Type mType = typeOf(protocol);
        if (mType == null)
        {
          throw new InvalidDataException("Unknown protocol " + protocol);
        }
        object msg = readObject(mType, bts, ref pos);
        mProtocolField.SetValue(msg, protocol);
        return msg;
      }
      if (tp.IsClass)
      {
        return readObject(tp, bts, ref pos);
      }
      throw new NotSupportedException("No wire form for " + tp.Name);
    }

    private static long readInt(byte[] bts, ref int pos, int size)
    {
      need(bts, pos, size);
      long val = 0;
      for (int i = 0; i < size; i++)
      {
        val = (val << 8) | bts[pos + i];
      }
      pos += size;
      if (size < 8)
      {
        // sign-extend; the callers cast to the field's own width
        int shift = 64 - 8 * size;
        val = (val << shift) >> shift;
      }
      return val;
    }

    private static void need(byte[] bts, int pos, int size)
    {
      if (size < 0 || pos + size > bts.Length)
      {
        throw new InvalidDataException("The message is shorter than its fields.");
      }
    }
    #endregion read

    private static bool isList(Type tp)
    {
      return tp.IsGenericType && tp.GetGenericTypeDefinition() == typeof(List<>);
    }
  }
}
