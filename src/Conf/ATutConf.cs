using UnityEngine;
using System.Collections;
using System.Reflection;
using Gof;

namespace Conf
{
    /// <summary>
    /// Abstract Tut Conf
    /// </summary>
    public class ATutConf
    {
        #region const string cPreTutorialArg = "factor_";
        /// <summary>
        /// The c pre tutorial argument.
        /// </summary>
        private const string cPreTutorialArg = "factor_";
        #endregion

        #region factor
        /// <summary>
        /// Represents the force.
        /// </summary>
        public int force;
        /// <summary>
        /// Represents the factor1.
        /// </summary>
        public string factor_1 = string.Empty;
        /// <summary>
        /// Represents the factor2.
        /// </summary>
        public string factor_2 = string.Empty;
        /// <summary>
        /// Represents the factor3.
        /// </summary>
        public string factor_3 = string.Empty;
        /// <summary>
        /// Represents the factor4.
        /// </summary>
        public string factor_4 = string.Empty;
        /// <summary>
        /// Represents the factor5.
        /// </summary>
        public string factor_5 = string.Empty;

        /// <summary>
        /// Represents the m arguments.
        /// </summary>
        private Hashtable mArgs = null;

        /// <summary>
        /// Gets the arguments.
        /// </summary>
        /// <value>The arguments.</value>
        public Hashtable Args
        {
            get
            {
                if (mArgs == null)
                {
                    mArgs = new Hashtable();
                    FieldInfo[] infos = this.GetType().GetFields();
                    foreach (FieldInfo fi in infos)
                    {
                        if (fi.Name.StartsWith(cPreTutorialArg))
                        {
                            mArgs.Add(fi.Name, fi.GetValue(this));
                        }
                    }
                }
                return mArgs;
            }
        }
        #endregion
    }
}
