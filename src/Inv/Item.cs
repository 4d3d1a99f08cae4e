/*
 * Defines the base Item. Its server-synced fields are held as CryptoIntVar, its config is loaded
 * lazily, and its equipment benefits come from that config and the item's level.
 * ServerConvertItemData maps a server reply's item_codes, use_items, items and res keys onto its
 * fields through ServerName.
 */
using System.Collections.Generic ;
using SgJson;

namespace Inv
{
	public class CodeInfo
	{
		public string item_code;
		public int num;
	}
		
	public class ServerConvertItemData
	{
		public int code;
		[ServerName("item_codes")]
		public List<CodeInfo> ItemsCodes ;
		[ServerName("use_items")]
		public List<Item> UsedItems ;
		[ServerName("items")]
		public List<Item> GainItems ;
		[ServerName("res")]
		public ServerResData svRes;
	}
		
    public class Item
    {
		
		/// <summary>
		/// The place values are 0 for the bag, 1 for a hero and 2 for the wallet. Cash and
		/// Equipment compare place against these raw numbers.
		/// </summary>
		public const int InTheBag = 0 ;
		public const int InTheHero = 1 ; 
		public const int InTheWallet = 2 ;

		public struct Type
		{
			public const int Stored = InTheBag;
			public const int EquipmentSlot = InTheHero;
		}
		
        public string item_guid;
        public string item_code;

        public CryptoIntVar level = 0;
        public CryptoIntVar place = 0;
        public CryptoIntVar position = 0;
        public CryptoIntVar stack = 0;
        public CryptoIntVar exp = 0 ;

        private bool mIsIntegrate;
        private CType mType;

		public enum CType
        {
			None , 
			Moved ,
			Placed
		}     

		private static Conf.ItemConfManager sAsssets = null;

		public delegate void OnDataChanged(Item it);

		/// <summary>
		/// Each Item has its own subscriber list. NotifyDataChanged passes this item and does
		/// nothing when no handler is attached.
		/// </summary>
		public event OnDataChanged sOnDataChanged;
		
		public void NotifyDataChanged()
		{
			if(sOnDataChanged != null)
			{
				sOnDataChanged(this);
			}
		}
		
        public bool IsIntegrate
        {
            get { return mIsIntegrate; }
            set { mIsIntegrate = value; }
        }

        public CType OpType
        {
            get { return mType; }
            set { mType = value; }
        }

		virtual public bool IsValid
		{
			get 
			{
				return true ;
			}
		}

		public void CopyProperties(Item cIt)
		{
			JsonDataReflector.Instance.CopySamePropertyValue(cIt,this);
		}

		public class Benefit
		{
			public EConfig.Attrs att;
			public CryptoFloatVar val = 0.0f;
			public CryptoFloatVar upgradeVal = 0.0f;
		}

		public List<Benefit> Benefits
        {

            get
            {
                Benefit b = null;
                Conf.EquipmentConf confEquip = null;
                    
                List<Benefit> ls = new List<Benefit>();

				confEquip = this.ItCf as Conf.EquipmentConf;

				if(confEquip == null )
				{
					return ls ;
				}

				// Each benefit is val plus upgradeVal times level. For example, val 10, upgradeVal
				// 2 and level 3 give 16, and the result's upgradeVal stays 0. Items without an
				// equipment config get an empty list.
				foreach (BenefitConfig c in confEquip.Enhance_cfgs)
                {
                    b = new Benefit();
					float i = (float)c.val;
					float j = (float)c.upgradeVal;
                    int lv = (int)level;
                    b.att = c.att;
                    b.val = i + j*lv;
                    ls.Add(b);
                }
                return ls;
            }
        }

		// config
		ItemConfig mItCf;

		public ItemConfig ItCf
		{
			get
			{ 
				// The config manager is fetched once and shared by all items. Each item caches its
				// own config on first read, and a null lookup is repeated on every access.
				if(sAsssets == null)
				{
					sAsssets = Conf.BaseConf<Conf.ItemConfManager>.Instance;
				}

				if(mItCf == null)
				{
					mItCf = sAsssets.getItemConfig(item_code);
				}
				return mItCf;
			}

			set
			{
				this.mItCf = value;
			}
		}
    }
}
