using System.Text;

namespace NSChat
{
  /// <summary>
  /// What the sockets did (LogStr) and what went wrong (ErrStr), kept until cleared.
  /// </summary>
  public class NSLog
  {
    private static NSLog _instance = null;
    public static NSLog Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new NSLog();
        }
        return _instance;
      }
    }

    private StringBuilder mLog = new StringBuilder();
    private StringBuilder mErr = new StringBuilder();

    public string LogStr
    {
      get
      {
        lock (this)
        {
          return mLog.ToString();
        }
      }
    }

    public string ErrStr
    {
      get
      {
        lock (this)
        {
          return mErr.ToString();
        }
      }
    }

    public void clearLog()
    {
      lock (this)
      {
        mLog.Clear();
      }
    }

    public void clearErr()
    {
      lock (this)
      {
        mErr.Clear();
      }
    }

    internal void log(string line)
    {
      lock (this)
      {
        mLog.AppendLine(line);
      }
    }

    internal void err(string line)
    {
      lock (this)
      {
        mErr.AppendLine(line);
      }
    }
  }
}
