// Stand-in for the Unity engine: TextAsset, a text or binary file among the assets.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        public TextAsset() : this(new byte[0]) { }

        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        public byte[] bytes { get { return mBytes; } }

        /// <summary>The bytes read as UTF-8, a byte order mark dropped.</summary>
        public string text { get { return new UTF8Encoding(false).GetString(mBytes).TrimStart('\uFEFF'); } }
    }
}
