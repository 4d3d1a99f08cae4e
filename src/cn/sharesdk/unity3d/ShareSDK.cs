/*
 * Forwards social-sharing calls (setup, platform config, sign-in, sign-out, user info and sharing)
 * to the AndroidUtils singleton, but only when the app runs on Android. The iPhone branch and the
 * branch for every other platform are empty, so on those platforms each call does nothing and
 * hasAuthorized returns false. Each PlatformType is cast to its int value before it reaches the
 * plugin.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

namespace cn.sharesdk.unity3d
{	
	public class ShareSDK : MonoBehaviour
	{
		public ShareSDK ()
		{
		}

		/// <summary>
		/// Takes a result string and hands it to onActionCallback, only on Android; other platforms
		/// drop it.
		/// </summary>
		private void _callback(string data)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().onActionCallback(data);
			} else {
			
			}
		}
		
		// 设置回调对象名称
		public static void setCallbackObjectName(string objectName)
		{
			// A null name falls back to "Main Camera", so setGameObject never receives null.
			if (objectName == null) {
				objectName = "Main Camera";
			}

			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().setGameObject(objectName);
			} else {
			
			}
		}
		
		public static void open(string appKey)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().initSDK(appKey);
			} else {
			}
		}
		
		
		public static void close()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().stopSDK();
			} else {
			}
		}

		public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().setPlatformConfig((int)type, configInfo);
			} else {
				
			}
		}
		
		// 授权
		public static void authorize(PlatformType type, AuthResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().authorize((int)type, resultHandler);
			} else {
				
			}
		}
		
		// 取消授权
		public static void cancelAuthorie(PlatformType type)
		{
			// On Android this maps to removeAccount for the given platform's int value.
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().removeAccount((int)type);
			} else {
				
			}	
		}
		
		// 判断用户是否已授权
		public static bool hasAuthorized(PlatformType type)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
			    return AndroidUtils.getInstance().isValid((int)type);
			} else {
				
			}
			// Reached on iPhone and on any other non-Android platform, so those always report the
			// user as not authorized.
			return false;
		}
		
		// 获取用户信息
		public static void getUserInfo(PlatformType type, GetUserInfoResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
			    AndroidUtils.getInstance().showUser((int)type, resultHandler);
			} else {
				
			}
		}
		
		// 分享内容
		public static void shareContent(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				AndroidUtils.getInstance().share((int)type, content, resultHandler);
			} else {
				
			}
		}

		// 分享一键
		public static void oneKeyShareContent(PlatformType[] types, Hashtable content, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				// Sends one share call per platform, with the same content and handler each time.
				// An empty array sends nothing, and a null array throws in the foreach.
				foreach (PlatformType type in types) {
					AndroidUtils.getInstance().share((int)type, content, resultHandler);
				}
			} else {
				
			}
		}

		public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				// On Android only content and resultHandler are passed on; types, x, y and
				// direction have no effect here.
				AndroidUtils.getInstance().onekeyShare(content, resultHandler);
			} else {
				
			}
		}
		
		public static void showShareView(PlatformType type, Hashtable content, ShareResultEvent resultHandler)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
			} else if (Application.platform == RuntimePlatform.Android) {
				// Same onekeyShare call as the menu, but this overload also gets the single
				// platform's int value.
				AndroidUtils.getInstance().onekeyShare((int)type, content, resultHandler);
			} else {
				
			}
		}
	}
}
