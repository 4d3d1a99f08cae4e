using System.Collections;

namespace Sns
{
    ///<summary>
    /// The data of one event; NSSnsEvent reads and writes these fields by name.
    ///<summary>
    public class NSSnsData
    {
        ///<summary>
        /// A login request: it goes without the session, and its answer's u and t become the session.
        ///<summary>
        public bool isLogin = false;

        ///<summary>
        /// 0, the server's err, or NSSnsManager.ERR_NETWORK when no answer came.
        ///<summary>
        public int codeErr = 0;

        public string strErr = string.Empty;

        ///<summary>
        /// Seconds the event waits in the queue before it may be sent.
        ///<summary>
        public float msgDelta = 0f;

        public Hashtable sendData = new Hashtable();

        public Hashtable recvData = new Hashtable();
    }
}
