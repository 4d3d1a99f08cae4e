using SgJson;

namespace Conf
{
    /// <summary>
    /// New tutorials template conf.
    /// </summary>
    public class NewTutorialsTemplateConf
    {
        #region id
        /// <summary>
        /// Represents the id.
        /// </summary>
        public int id = 0;
        #endregion

        #region category
        /// <summary>
        /// Represents the category.
        /// </summary>
        public string category = string.Empty;
        #endregion

        #region action
        /// <summary>
        /// Represents the action.
        /// </summary>
        public string action = string.Empty;
        #endregion

        #region args_1
        /// <summary>
        /// Represents the arguments_1.
        /// </summary>
        public string args_1 = string.Empty;
        #endregion

        #region args_2
        /// <summary>
        /// Represents the arguments_2.
        /// </summary>
        public string args_2 = string.Empty;
        #endregion

        #region args_3
        /// <summary>
        /// Represents the arguments_3.
        /// </summary>
        public string args_3 = string.Empty;
        #endregion

        #region args_4
        /// <summary>
        /// Represents the arguments_4.
        /// </summary>
        public string args_4 = string.Empty;
        #endregion

        #region args_5
        /// <summary>
        /// Represents the arguments_5.
        /// </summary>
        public string args_5 = string.Empty;
        #endregion
    }
}
