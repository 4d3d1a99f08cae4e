namespace NordaNor
{
    /// <summary>
    /// The payment a player picks, as PayData.mode holds it.
    /// </summary>
    public static class PayMode
    {
        public enum PayType
        {
            Ali = 5,
            Wx = 10,
        }
    }
}
