using System;
using System.Reflection;
using UnityEngine;

namespace NordaNor
{
    /// <summary>
    /// Starts the platform of the configured site: the IPlatform whose SiteId constant has the
    /// site's number. Sites without a platform of their own run on the development platform.
    /// </summary>
    public class PlatformFactory
    {
        private static PlatformFactory sInstance = null;
        public static PlatformFactory Instance
        {
            get
            {
                if (null == sInstance)
                {
                    sInstance = new PlatformFactory();
                }
                return sInstance;
            }
        }

        public void InitPlatform(Action dlg)
        {
            IPlatform platform = FindPlatform(ServerConfig.IntSiteID);
            if (null == platform)
            {
                platform = DevelopProxy.Instance;
            }
            platform.CocInit(dlg);
        }

        private IPlatform FindPlatform(int siteId)
        {
            foreach (Type type in typeof(IPlatform).Assembly.GetTypes())
            {
                if (type.IsAbstract || !typeof(IPlatform).IsAssignableFrom(type))
                {
                    continue;
                }
                FieldInfo fld = type.GetField("SiteId", BindingFlags.Public | BindingFlags.Static);
                if (null == fld || Convert.ToInt32(fld.GetValue(null)) != siteId)
                {
                    continue;
                }
                PropertyInfo prop = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                return prop.GetValue(null, null) as IPlatform;
            }
            return null;
        }
    }
}
