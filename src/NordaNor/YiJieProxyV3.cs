/*
 * Defines two platform classes built on YijiePlatform. One sets its own package name and SDK name
 * before the base initialisation. The other handles one text input request at a time: RuyouInput
 * stores a callback and asks the SDK to reply to OnRuyouReceived on this GameObject, which hands
 * the text to the stored callback and clears it.
 */
using System;
using UnityEngine;

namespace NordaNor
{
    public class YiJieFennetix001Proxy : YijiePlatform<YiJieFennetix001Proxy>
    {
        public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.FENNETIX_YIJIE_001;

        private const string cFennetix001PackName = "com.fennetixYijie001.warofempire";

        private const string cFennetix001SdkName = "YijieSdk";

        public override void CocInit(Action dlg)
        {
            // Runs before base.CocInit, so the SDK is started before the base initialisation and
            // dlg run.
            InitSdk(cFennetix001PackName, cFennetix001SdkName, null);

            base.CocInit(dlg);
        }
    }

    public class YiJieProxyV3 : YijiePlatform<YiJieProxyV3>
    {
        public const PlatformConfig.SITE_ID SiteId = PlatformConfig.SITE_ID.YIJIE_V3;

        private const string cRuyouMethodName = "GetRuyouInput";

        private const string cRuyouCallbackName = "OnRuyouReceived";

        private Action<string> mInputDlg;

        public void RuyouInput(Action<string> dlg)
        {
            // While a request is pending, further calls are dropped and their dlg never runs.
            if (null != mInputDlg)
            {
                return;
            }

            mInputDlg = dlg;
            // Sends the callback name and this GameObject's name so the SDK can send its reply to
            // OnRuyouReceived.
            SdkProxy.Call(cRuyouMethodName, new object[] { cRuyouCallbackName, gameObject.name });
        }

        //--
        // invoked by sdk.
        public void OnRuyouReceived(string msg)
        {
            Action<string> dlg = mInputDlg;
            // Cleared even when nothing was stored, so the next RuyouInput call is always
            // accepted.
            mInputDlg = null;
            if (null != dlg)
            {
                dlg(msg);
            }
        }
    }
}
