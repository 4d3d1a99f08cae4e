// Stand-in for ShareSDK: PlatformType, the social platforms a share or sign-in goes to.
namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo,
        TencentWeibo,
        QZone,
        WeChatSession,
        WeChatTimeline,
    }
}
