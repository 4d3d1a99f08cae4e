/*
 * Wraps a Dictionary and keeps a second copy of its entry count, held only as the string returned
 * by NSChatProxy.encryptVar under a key made for each instance. Members that change mData also
 * update that stored count, and most reads go through IsValid, which decodes the stored count and
 * compares it with mData.Count. On a mismatch, reads return -1, null, false or default values, Add
 * and Clear do nothing, and DalteRen.instance.MessageNeedReset is called.
 */
namespace System.Collections.Generic
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class WorseDictionary <TKey, TValue>
	{
		/// <summary>
		/// The real storage; every lookup and change is passed on to it.
		/// </summary>
		Dictionary<TKey, TValue> mData;

		/// <summary>
		/// Key from encryptKeys, made once per instance; every encryptVar and decryptVar call on
		/// mValue must use this same key.
		/// </summary>
		uint[] mKey;
		/// <summary>
		/// dicts count
		/// </summary>
		string mValue;

		public WorseDictionary() : this(0, null)
		{

		}

		public WorseDictionary(int capacity) : this(capacity, null)
		{

		}

		public WorseDictionary(IEqualityComparer<TKey> comparer) : this(0, comparer)
		{

		}

		public WorseDictionary(IDictionary<TKey, TValue> dictionary)
			: this(dictionary, null)
		{

		}

		public WorseDictionary(IDictionary<TKey, TValue> dictionary,
							  IEqualityComparer<TKey> comparer)
			: this(dictionary != null ? dictionary.Count : 0, comparer)
		{
			if (dictionary != null)
				foreach (KeyValuePair<TKey, TValue> pair in dictionary)
					Add(pair.Key, pair.Value);

		}

		public WorseDictionary(int capacity, IEqualityComparer<TKey> comparer)
		{
			mData = new Dictionary<TKey, TValue>(capacity, comparer);
            // UnityEngine.Random.Range with int bounds excludes the upper bound, so the seed
            // string is a number from 100 to 9999.
            int key = UnityEngine.Random.Range(100, 10000);
			mKey = NSChatProxy.Instance.encryptKeys(key.ToString());
			mValue = NSChatProxy.Instance.encryptVar(mKey, 0.ToString());
		}

		WorseDictionary(int capacity, IEqualityComparer<TKey> comparer, Dictionary<TKey, TValue> d)
		{
			// The given dictionary is used as is, and the stored count starts at its current Count
			// so IsValid holds at once; capacity and comparer are not used here.
			mData = d;
            int key = UnityEngine.Random.Range(100, 10000);
			mKey = NSChatProxy.Instance.encryptKeys(key.ToString());
			mValue = NSChatProxy.Instance.encryptVar(mKey, d.Count.ToString());
		}

		public bool IsValid
		{
			get
			{
				// Decodes the stored count; every guarded read calls IsValid, so each one costs a
				// decode and an int.Parse.
				int count = int.Parse(NSChatProxy.Instance.decryptVar(mKey, mValue));

				bool ret = mData.Count == count;
				if (!ret)
				{
					DalteRen.instance.MessageNeedReset( -8888, -8888);
				}
				return ret;
			}
		}

		public IEqualityComparer<TKey> Comparer
		{
			get
			{
				return mData.Comparer;
			}
		}

		public int Count
		{
			get
			{
				return IsValid ? mData.Count : -1;
			}
		}

		public Dictionary<TKey, TValue>.KeyCollection Keys
		{
			get
			{
				return IsValid ? mData.Keys : null;
			}
		}

		public Dictionary<TKey, TValue>.ValueCollection Values
		{
			get
			{
				return IsValid ? mData.Values : null;
			}
		}

		public TValue this[TKey key]
		{
			get
			{
				return IsValid ? mData[key] : default(TValue);
			}
			set
			{
				if (mData.ContainsKey(key))
				{
					mData[key] = value;
				}
				else
				{
					// Only a new key raises the stored count; with a count of 2, setting a new key
					// makes mData.Count 3 and stores "3", while overwriting an existing key leaves
					// "2".
					mData[key] = value;
					int count = int.Parse(NSChatProxy.Instance.decryptVar(mKey, mValue));
					mValue = NSChatProxy.Instance.encryptVar(mKey, (count+1).ToString());
				}
			}
		}

		public void Add(TKey key, TValue value)
		{
			if (IsValid)
			{
				// Dictionary.Add throws on a duplicate key before the stored count is touched, so
				// the two counts stay equal.
				mData.Add(key, value);
				int count = int.Parse(NSChatProxy.Instance.decryptVar(mKey, mValue));
				mValue = NSChatProxy.Instance.encryptVar(mKey, (count + 1).ToString());
			}
		}

		public void Clear()
		{
			if (IsValid)
			{
				mData.Clear();
				// Resets the stored count to 0 to match the emptied mData.
				mValue = NSChatProxy.Instance.encryptVar(mKey, 0.ToString());
			}
		}

		public bool ContainsKey(TKey key)
		{
			return IsValid ? mData.ContainsKey(key) : false;
		}

		public bool ContainsValue(TValue value)
		{
			return IsValid ? mData.ContainsValue(value) : false;
		}

		public Dictionary<TKey, TValue>.Enumerator GetEnumerator()
		{
			return IsValid ? mData.GetEnumerator() : (default(Dictionary<TKey, TValue>.Enumerator));
		}

		public bool Remove(TKey key)
		{
			// The stored count drops only when a key was actually removed; a missing key returns
			// false and leaves it unchanged.
			if (IsValid && mData.Remove(key))
			{
				int count = int.Parse(NSChatProxy.Instance.decryptVar(mKey, mValue));
				mValue = NSChatProxy.Instance.encryptVar(mKey, (count - 1).ToString());
				return true;
			}
			return false;
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			if (IsValid)
			{
				return mData.TryGetValue(key, out value);
			}

			value = default(TValue);
			return false;
		}

		/// <summary>
		/// Lets a plain Dictionary be assigned where a WorseDictionary is expected; the result
		/// shares that Dictionary instance rather than filling a new one.
		/// </summary>
		public static implicit operator WorseDictionary<TKey,TValue>(Dictionary<TKey,TValue> d)
		{
			return new WorseDictionary<TKey,TValue>(0, null, d);
		}
	}
}
