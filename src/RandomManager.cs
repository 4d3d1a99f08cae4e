/*
 * Hands out one seeded generator per player uid, creating it on the first request and caching it.
 * Every new generator starts from the same base seed, which is taken from server time when first
 * needed. Generators created under one base seed therefore draw identical sequences. Reset takes a
 * fresh base seed and drops the cache, so later requests get new generators.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomManager : MonoBehaviour {
	private Dictionary< int, WOERandom > dict;

	void Awake()
	{
		mInstance = this;
		dict = new Dictionary< int, WOERandom >();
	}

	//丢弃所有缓存，重新随机，随机的时间基准统一为当前时间
	public void Reset()
	{
		mOrginSeed = (int)DalteRen.instance.GetServerTime();
		dict.Clear();
	}

	public WOERandom Get( int uid )
	{
		WOERandom r = null;
		if( dict.TryGetValue( uid, out r ) == false )
		{
			r = new WOERandom();
			// A base seed of zero counts as not yet set, whether it was never set or was assigned
			// through the seed property.
			if( mOrginSeed == 0 )
			{
				mOrginSeed = (int)DalteRen.instance.GetServerTime();
			}
			r.SetSeed( mOrginSeed );
			dict.Add( uid, r );
		}
		return r;
	}
	//一个静态的instance
	private static RandomManager mInstance = null;
	public static RandomManager instance{
		get{
			if( mInstance == null )
			{
			}
			return mInstance;
		}
	}

	private int mOrginSeed;
	public int seed{
		get{ return mOrginSeed; }
		set{ mOrginSeed = value; }
	}
}
