/*
 * Adds only uid to the request's JSON data, then on first read of Data parses RecvData into a
 * ServerWonderData holding currency totals and a list of WonderData entries.
 */
using System.Collections.Generic;
using UnityEngine;
using SgJson;


namespace SnsWonder 
{
	public class GetWonderDataEvent : NSSnsEvent
	{
		//宝物数据
		public class WonderCurrency 
		{
			public int wonder_gold;
			public int wonder_sliver;
		}
		
		//服务端返回数据
		public class ServerWonderData 
		{
			public WonderCurrency currency;
			public List<WonderData> map;
			private Gof.WoeObserverProxy mObserver;
			public Gof.WoeObserverProxy Observer
			{
				get 
				{
					if (mObserver == null)
					{
						// Created on first access, so each ServerWonderData lazily gets one proxy
						// that every later caller of Observer shares.
						mObserver = Gof.WoeObserverProxy.NewInstance();
					}
					return mObserver;
				}
			}
		}
		
		//服务端返回数据填充结构
		private ServerWonderData mData;
		
		//GetWonderData接口名
		const string api_name = "wonder.getPlayerStatus";
		
		public GetWonderDataEvent()
		{
			
		}
		
		public void SetData(string uid)
		{
			addJsonData("uid", uid);
		}
		
		public ServerWonderData Data
		{
			get 
			{
				if (mData == null)
				{
					// Parsed once and cached; later reads skip deserialization and return this
					// same instance.
					mData = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<ServerWonderData>(RecvData);
				}
				return mData;
			}
		}
	}
}
