using UnityEngine;

namespace Conf
{
    /// <summary>
    /// Rec achievement conf.
    /// </summary>
    public class RecAchievementConf : AcvBaseConf
    {
        #region showTips
        /// <summary>
        /// Represents the show tips.
        /// </summary>
        public int showTips = 0;
        #endregion

        #region showCompleteTips
        /// <summary>
        /// Represents the show complete tips.
        /// </summary>
        public int showCompleteTips = 0;
        #endregion

        #region completeValue
        /// <summary>
        /// Represents the complete value.
        /// </summary>
        public CryptoIntVar completeValue = 0;
        #endregion

        #region rewardGem
        /// <summary>
        /// Represents the reward gem.
        /// </summary>
        public CryptoIntVar rewardGem = 0;
        #endregion

        #region rewardResource
        /// <summary>
        /// Represents the reward resource.
        /// </summary>
        public Resource rewardResource = Resource.RESOURCE_Diamond;
        #endregion

        #region rewardCount
        /// <summary>
        /// Represents the reward count.
        /// </summary>
        public CryptoIntVar rewardCount = 0;
        #endregion
    }
}
