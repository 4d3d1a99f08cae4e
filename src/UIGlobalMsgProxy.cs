/// <summary>
/// What the world chat shows of a player's horn settings.
/// </summary>
public class UIGlobalMsgProxy
{
    /// <summary>
    /// A player's VIP level, name colour and horns left by kind.
    /// </summary>
    public class PlayerMsgData
    {
        public int mPlayerVip;
        public int mPlayerColor;
        public int mCommonBugles;
        public int mEmpireBugles;
        public int mColorfulBugles;
        public int mDynamicBugles;
    }
}
