/*
 * Builds the request that saves the wonder-building layout. SetData queues the player uid and a
 * map list as JSON fields. The nested classes describe a server reply that holds currency and map
 * entries.
 */
using System.Collections;
using System.Collections.Generic;
using SgJson;
using UnityEngine;


namespace SnsWonder 
{
	public class SaveWonderBuildingEvent : NSSnsEvent
	{
		//宝物数据
		public class WonderCurrency 
		{
			public int gold;
			public int silver;
		}
		
		//服务端返回数据
		public class ServerWonderData 
		{
			public WonderCurrency currency;
			public int wonder_gold;
			public int wonder_sliver;
			public List<WonderData> map;
		}
		
		const string api_name = "wonder.saveWonderBuilding";
		
		public SaveWonderBuildingEvent()
		{
			
		}

		public void SetData(string uid,ArrayList map)
		{
			addJsonData("uid", uid);
			addJsonData("map", map);
		}
	}
}
