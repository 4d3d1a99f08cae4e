using System;

namespace Conf
{
    /// <summary>
    /// Coc I D attribute.
    /// </summary>
    public class CocIDAttribute : Attribute
    {
        #region mUid
        /// <summary>
        /// Represents the m uid.
        /// </summary>
        private WOEObjectID mUid = WOEObjectID.ID_None;
        #endregion

        #region CocIDAttribute(WOEObjectID uid)
        /// <summary>
        /// Initializes a new instance of the <see cref="Conf.CocIDAttribute"/> class.
        /// </summary>
        /// <param name="uid">Uid.</param>
        public CocIDAttribute(WOEObjectID uid)
        {
            mUid = uid;
        }
        #endregion

        #region Uid
        /// <summary>
        /// Gets the uid.
        /// </summary>
        /// <value>The uid.</value>
        public WOEObjectID Uid
        {
            get
            {
                return mUid;
            }
        }
        #endregion
    }
}
