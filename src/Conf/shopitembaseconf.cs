/*
 * Base fields for shop item settings, and a rate value kept per platform site id.
 */
using UnityEngine;
using SgJson;

namespace Conf
{
    public class ShopItemBaseConf
    {
        public int enable;

        public ShopItemSk category;

        public WOEObjectID m_Id = WOEObjectID.ID_None;

        /// <summary>
        /// Hook for subclasses to convert loaded fields; the base version does nothing.
        /// </summary>
        public virtual void ConvertCustomData() { }
    }

    public class ExchangeRateConf : ShopItemBaseConf
    {
        public PlatformConfig.SITE_ID platform;

        public float rate;
    }
}
