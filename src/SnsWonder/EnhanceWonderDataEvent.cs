/*
 * Adds uid and build_id to the request's JSON data, then on first read of Data parses RecvData
 * into a ServerEnhanceData holding currency totals and a single WonderData.
 */
using UnityEngine;
using SgJson;


namespace SnsWonder 
{
	public class EnhanceWonderDataEvent : NSSnsEvent
	{
		//宝物数据
		public class WonderCurrency 
		{
			public int wonder_gold;
			public int wonder_sliver;
		}
		
		//服务端返回数据
		public class ServerEnhanceData 
		{
			public WonderCurrency currency;
			public WonderData build_data;
		}
		
		//服务端返回数据填充结构
		private ServerEnhanceData mData;
		
		//接口名
		const string api_name = "wonder.enhanceItem";
		
		public EnhanceWonderDataEvent()
		{
			
		}
		
		public void SetData(string uid,int build_id)
		{
			addJsonData("uid", uid);
			addJsonData("build_id", build_id);
		}
		
		public ServerEnhanceData Data
		{
			get 
			{
				if (mData == null)
				{
					// Parsed once and cached, so later reads return the same object even if
					// RecvData changes afterwards.
					mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerEnhanceData>(RecvData);
				}
				return mData;
			}
		}
	}
}
