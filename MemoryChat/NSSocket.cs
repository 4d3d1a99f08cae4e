using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace NSChat
{
  /// <summary>
  /// One TCP connection to the game server, framed as NSReflector writes down. Connecting,
  /// reading and writing run in the background; what they bring (connected, a message, an error)
  /// waits until Update, called from the game's frame loop, hands it to the observers' callbacks.
  /// </summary>
  public class NSSocket
  {
    private class Observer
    {
      public object owner;
      public Delegate connected;
      public Delegate received;
      public Delegate exception;
    }

    private class Note
    {
      public bool connected;
      public short protocol;
      public byte[] body;
      public Exception err;
      public string location;
    }

    private TcpClient mClient;
    private NetworkStream mStream;
    private volatile bool mConnected;
    private ConcurrentQueue<Note> mNotes = new ConcurrentQueue<Note>();
    private List<Observer> mObservers = new List<Observer>();
    private Task mSendTask = Task.CompletedTask;

    public NSSocket()
    {
    }

    public bool IsConnected
    {
      get
      {
        return mConnected;
      }
    }

    /// <summary>
    /// Starts connecting; the observers hear of it on a later Update.
    /// </summary>
    public void ConnectAsync(string ip, int port)
    {
      Close();
      TcpClient client = new TcpClient();
      ConcurrentQueue<Note> notes = mNotes;
      bool packSize = NSChatDefs.usedPackSize;
      mClient = client;
      NSLog.Instance.log("connect " + ip + ":" + port);
      Task.Run(async () =>
      {
        try
        {
          await client.ConnectAsync(ip, port);
          mStream = client.GetStream();
          mConnected = true;
          notes.Enqueue(new Note() { connected = true });
        }
        catch (Exception e)
        {
          notes.Enqueue(new Note() { err = e, location = "connect" });
          return;
        }
        readLoop(client, notes, packSize);
      });
    }

    private void readLoop(TcpClient client, ConcurrentQueue<Note> notes, bool packSize)
    {
      try
      {
        NetworkStream stream = client.GetStream();
        byte[] head = new byte[packSize ? 4 : 2];
        byte[] ptl = new byte[2];
        while (true)
        {
          stream.ReadExactly(head, 0, head.Length);
          int size = packSize ? BinaryPrimitives.ReadInt32BigEndian(head) : BinaryPrimitives.ReadUInt16BigEndian(head);
          if (size < 2)
          {
            throw new InvalidDataException("Bad frame size " + size);
          }
          stream.ReadExactly(ptl, 0, 2);
          byte[] body = new byte[size - 2];
          stream.ReadExactly(body, 0, body.Length);
          notes.Enqueue(new Note() { protocol = BinaryPrimitives.ReadInt16BigEndian(ptl), body = body });
        }
      }
      catch (EndOfStreamException)
      {
        lost(client, notes, new SocketException((int)SocketError.ConnectionReset));
      }
      catch (Exception e)
      {
        lost(client, notes, e);
      }
    }

    private void lost(TcpClient client, ConcurrentQueue<Note> notes, Exception e)
    {
      if (client == mClient)
      {
        mConnected = false;
        notes.Enqueue(new Note() { err = e, location = "receive" });
      }
    }

    /// <summary>
    /// Adds an owner's callbacks; false when the owner already has them. isTop puts them first.
    /// </summary>
    public bool AttachObserver(object owner, Delegate connected, Delegate received, Delegate exception, bool isTop)
    {
      foreach (Observer o in mObservers)
      {
        if (o.owner == owner)
        {
          return false;
        }
      }
      Observer ob = new Observer() { owner = owner, connected = connected, received = received, exception = exception };
      if (isTop)
      {
        mObservers.Insert(0, ob);
      }
      else
      {
        mObservers.Add(ob);
      }
      return true;
    }

    public bool DetachObserver(object owner)
    {
      return mObservers.RemoveAll(o => o.owner == owner) > 0;
    }

    /// <summary>
    /// Frames the message now and writes it in the background, after those sent before it.
    /// </summary>
    public void SendMessageAsync(object msg)
    {
      byte[] frame = NSReflector.Instance.encode(msg);
      ConcurrentQueue<Note> notes = mNotes;
      TcpClient client = mClient;
      NetworkStream stream = mStream;
      if (!mConnected || stream == null)
      {
        notes.Enqueue(new Note() { err = new SocketException((int)SocketError.NotConnected), location = "send" });
        return;
      }
      mSendTask = mSendTask.ContinueWith(t =>
      {
        try
        {
          stream.Write(frame, 0, frame.Length);
        }
        catch (Exception e)
        {
          if (client == mClient)
          {
            mConnected = false;
            notes.Enqueue(new Note() { err = e, location = "send" });
          }
        }
      }, TaskScheduler.Default);
    }

    /// <summary>
    /// Hands what the connection brought to the observers: connected, each message (an observer
    /// that returns false keeps it from those after it) and each error.
    /// </summary>
    public void Update()
    {
      ConcurrentQueue<Note> notes = mNotes;
      Note n;
      while (notes == mNotes && notes.TryDequeue(out n))
      {
        object msg = null;
        if (n.err != null)
        {
          NSLog.Instance.err(n.location + ": " + n.err.Message);
        }
        else if (!n.connected)
        {
          msg = NSReflector.Instance.decode(n.protocol, n.body);
          if (msg == null)
          {
            NSLog.Instance.err("receive: unknown protocol " + n.protocol);
            continue;
          }
        }
        foreach (Observer o in mObservers.ToArray())
        {
          if (n.err != null)
          {
            call(o.exception, n.err, n.location, this);
          }
          else if (n.connected)
          {
            call(o.connected, this);
          }
          else if (false.Equals(call(o.received, msg, this)))
          {
            break;
          }
        }
      }
    }

    public void Close()
    {
      mConnected = false;
      mNotes = new ConcurrentQueue<Note>();
      if (mClient != null)
      {
        NSLog.Instance.log("close");
        mClient.Close();
        mClient = null;
        mStream = null;
      }
    }

    private static object call(Delegate dlg, params object[] args)
    {
      if (dlg == null)
      {
        return null;
      }
      try
      {
        return dlg.DynamicInvoke(args);
      }
      catch (TargetInvocationException e)
      {
        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        throw;
      }
    }
  }
}
