/*
 * Declares data holders for shop and purchase results, plus UnityIAPManager, a singleton
 * MonoBehaviour that survives scene loads. The manager keeps a list of transaction ids in a
 * compressed file in documents storage. LoadAutoTransactionIds creates that list and
 * SaveInvalidTransactionIds reads it, so loading has to come first. Gameplay configuration is
 * fetched on first use and then cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DalsaVan;
using Inv;

namespace NordaNor
{
    public class ServerShopData
    {
        public int code;
        public int gem;
        public int state;

        public List<Item> items;
    }

    /// <summary>
    /// Serializable lets Unity serializers such as JsonUtility read and write the public fields.
    /// The empty-string default means an absent value reads as empty rather than null.
    /// </summary>
    [Serializable]
    public class ProductProcessResult
    {
        public string transaction_id = string.Empty;
        public ProductProcessResult() { }
    }

    [Serializable]
    public class RefreshProductResult
    {
        public int code;
        public List<ProductProcessResult> process_results;

        public RefreshProductResult()
        {
        }
    }

    /// <summary>
    /// Each field starts as an empty string, so an unset field reads as empty rather than null.
    /// </summary>
    [Serializable]
    public class ReceiptData
    {
        public string Store = string.Empty;
        public string TransactionID = string.Empty;
        public string Payload = string.Empty;

        public ReceiptData()
        {
        }
    }

    public class UnityIAPManager : MonoBehaviour
    {
        private const string cFileName = "_unity_data.dat";
        /// <summary>
        /// This is the documents-storage file that SaveInvalidTransactionIds writes the joined,
        /// compressed id list to and LoadAutoTransactionIds reads back.
        /// </summary>
        private const string cTransactionsName = "_unity_transtion_data.dat";
        /// <summary>
        /// Stays null until LoadAutoTransactionIds assigns a list; SaveInvalidTransactionIds reads
        /// its Count, so it needs loading first.
        /// </summary>
        private List<string> mAutoTransactionIds = null;

        private UnityIAPSk mState = UnityIAPSk.None;
        private IAPValidatedConf mIAPCfg = null;

        class IAPValidatedConf
        {
            public int refreshIAPAtStart;
            public int localValidatedIAP;
        }

        enum UnityIAPSk
        {
            None,
            LocalValidate,     //本地验证进行中
            ServerValidate,    //服务器验证进行中
            Done,              //完成一次“验证 + 添加钻石”的操作
            Waiting,           //等待服务器主动拉取“某个订单”的真实购买情况
            FinishAll,         //results的个数＝本地的订单数，意味着本轮的订单验证、处理完毕，将启动下一轮处理           
        }

        private static UnityIAPManager sInstance = null;
        /// <summary>
        /// On first access this creates a GameObject named _UnityIAPManager. AddComponent runs
        /// Awake, which sets sInstance and keeps the object across scene loads.
        /// </summary>
        public static UnityIAPManager Instance
        {
            get
            {
                if (null == sInstance)
                {
                    GameObject go = new GameObject("_UnityIAPManager");
                    sInstance = go.AddComponent<UnityIAPManager>();
                }

                return sInstance;
            }
        }

        void Awake()
        {
            // The most recently awakened component replaces any earlier one as the shared
            // instance.
            sInstance = this;
            DontDestroyOnLoad(gameObject);
        }

        private IAPValidatedConf IAPConfig
        {
            get
            {
                // If GetConfig returns null, nothing useful is cached and the lookup repeats on
                // the next read.
                if (mIAPCfg == null)
                {
                    mIAPCfg = Conf.GameplayConfManager.Instance.GetConfig<IAPValidatedConf>();
                }

                return mIAPCfg;
            }
        }

        void Start()
        {
            
        }

        void OnDestroy()
        {
            // Clearing the static lets the next Instance access build a new object.
            sInstance = null;
        }

        void Update()
        {
            
        }

        void InitProccessingProduct()
        {
    	
        }

        public void Init(List<string> ids)
        {
            
        }

        public bool PurchaseProduct(string id, string orderId)
        {
            return true;
        }

        public bool CanMakePayments()
        {
            return true;
        }

        private void SaveInvalidTransactionIds()
        {
            string fileName = cTransactionsName;
            string data = string.Empty;
            // An empty list writes an empty byte array, which LoadAutoTransactionIds reads back as
            // no ids.
            byte[] bytes = new byte[0];
            if (mAutoTransactionIds.Count > 0)
            {
                // Ids are joined with the first ServerArraySplit separator before compression; for
                // example, ids a and b become a, the separator, then b.
                data = string.Join(CocUIUtility.ServerArraySplit[0], mAutoTransactionIds.ToArray());
                bytes = NSSnsProxy.Instance.CompressString(data);
            }
            LocalStorageUtility.Instance.SaveFileToDocuments(fileName, bytes);
        }

        private void LoadAutoTransactionIds()
        {
            string fileName = cTransactionsName;
            byte[] bytes = LocalStorageUtility.Instance.ReadFileFromDocuments(fileName);
            // The new list is assigned before the file check, so a missing or empty file still
            // leaves an empty, usable list.
            mAutoTransactionIds = new List<string>();
            if (bytes == null || bytes.Length <= 0)
                return;
            string data = NSSnsProxy.Instance.DecompressBytes(bytes);
            // RemoveEmptyEntries drops blank pieces, so consecutive separators add no empty ids.
            var vTransIds = data.Split(CocUIUtility.ServerArraySplit, StringSplitOptions.RemoveEmptyEntries);
            if (vTransIds != null && vTransIds.Length > 0)
                mAutoTransactionIds.AddRange(vTransIds);
        }

        #region appleserver validated

        private void OnAppleServerRefreshValidated(AppleserverManager.CheckedSk result, string receipt)
        {
        }

        private void OnAppleServerPurchaseValidated(AppleserverManager.CheckedSk result, string receipt)
        {
        }

        #endregion
    }
}
