/*
 * Builds the server request that registers this device for push messages. encode adds the API
 * name, the numeric site id and the proxy's registration id after the base fields.
 */
namespace JPush
{
    public class JPushRegistEvent : NSSnsEvent
    {
        public JPushRegistEvent()
        {
            return;
        }

        public override void encode()
        {
            base.encode();
            addJsonData("api_name", api_name);
            addJsonData("site_id", ServerConfig.IntSiteID);
            // This is an empty string when the channel flag is off, and the request is still
            // encoded.
            addJsonData("regist_id", Gof.Singleton<JPushProxy>.Instance.RegistrationID);
            return;
        }

        public override void decode()
        {
            base.decode();
            return;
        }

        private const string api_name = "api.jPushRegist";

        private string ad_type = string.Empty;
    }
}
