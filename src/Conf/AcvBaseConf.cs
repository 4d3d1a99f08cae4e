using UnityEngine;

namespace Conf
{
    /// <summary>
    /// Acv base conf.
    /// </summary>
    public class AcvBaseConf : ATutConf
    {
        #region const string cPreTutorialArg = "factor_";
        /// <summary>
        /// The c pre tutorial argument.
        /// </summary>
        private const string cPreTutorialArg = "factor_";
        #endregion


        #region id
        /// <summary>
        /// Represents the id.
        /// </summary>
        public int id = 1;
        #endregion

        #region type
        /// <summary>
        /// Represents the type.
        /// </summary>
        public AcvSk type;
        #endregion

        #region description
        /// <summary>
        /// Represents the description.
        /// </summary>
        public string description = "description";
        #endregion

        #region category
        /// <summary>
        /// Represents the category.
        /// </summary>
        public string category = string.Empty;
        #endregion
    }
}
