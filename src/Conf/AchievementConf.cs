using SgJson;
using System.Collections;
using System.Collections.Generic;

namespace Conf
{
    /// <summary>
    /// Achievement conf.
    /// </summary>
    public class AchievementConf : AcvBaseConf
    {
        #region mCompleteValue
        /// <summary>
        /// Represents the parsed complete value.
        /// </summary>
        private List<CryptoIntVar> mCompleteValue;
        #endregion

        #region mRewardExp
        /// <summary>
        /// Represents the parsed reward exp.
        /// </summary>
        private List<CryptoIntVar> mRewardExp;
        #endregion

        #region mRewardGem
        /// <summary>
        /// Represents the parsed reward gem.
        /// </summary>
        private List<CryptoIntVar> mRewardGem;
        #endregion

        #region name
        /// <summary>
        /// Represents the name.
        /// </summary>
        public string name = "achievement";
        #endregion

        #region ctValue
        /// <summary>
        /// Represents the complete value.
        /// </summary>
        public string completeValue = string.Empty;
        /// <summary>
        /// Gets the complete value.
        /// </summary>
        /// <value>The complete value.</value>
        public List<CryptoIntVar> CompleteValue
        {
            get
            {
                if (mCompleteValue == null)
                {
                    mCompleteValue = ParseIntList(completeValue);
                }
                return mCompleteValue;
            }
        }
        private List<CryptoIntVar> ParseIntList(string jstr)
        {
            List<CryptoIntVar> lst = null;
            object jobj = RuntimeJSON.jsonDecode(jstr);
            ArrayList jlst = jobj as ArrayList;
            if (jlst != null)
            {
                lst = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<CryptoIntVar>>(jlst);
            }
            return lst;
        }
        #endregion

        #region rewardExp
        /// <summary>
        /// Represents the reward exp.
        /// </summary>
        public string rewardExp = string.Empty;
        /// <summary>
        /// Gets the reward exp.
        /// </summary>
        /// <value>The reward exp.</value>
        public List<CryptoIntVar> RewardExp
        {
            get
            {
                if (mRewardExp == null)
                {
                    mRewardExp = ParseIntList(rewardExp);
                }
                return mRewardExp;
            }
        }
        #endregion

        #region rewardGem
        /// <summary>
        /// Represents the reward gem.
        /// </summary>
        public string rewardGem = string.Empty;
        /// <summary>
        /// Gets the reward gem.
        /// </summary>
        /// <value>The reward gem.</value>
        public List<CryptoIntVar> RewardGem
        {
            get
            {
                if (mRewardGem == null)
                {
                    mRewardGem = ParseIntList(rewardGem);
                }
                return mRewardGem;
            }
        }
        #endregion
    }
}
