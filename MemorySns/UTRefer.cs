namespace Sns
{
    ///<summary>
    /// The session a login answer gives: every later request carries its u and t.
    ///<summary>
    public class UTRefer
    {
        public string snsU = string.Empty;

        public int snsT = 0;
    }
}
