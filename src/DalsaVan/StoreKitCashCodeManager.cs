/*
 * A lazily created singleton that holds an initialization flag and a list of lowercase currency
 * codes (cny, usd, twd). The constructor is private, so Instance is the only way to get one.
 */
using UnityEngine;
using System.Collections.Generic;
using DalsaVan;

namespace DalsaVan
{
    public class StoreKitCashCodeManager
    {
        private StoreKitCashCodeManager() { }

        private static StoreKitCashCodeManager sInstance = null;
        public static StoreKitCashCodeManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new StoreKitCashCodeManager();
                }
                return sInstance;
            }
        }

        private bool mInitialized = false;
        private List<string> mWhiteList = new List<string> { "cny", "usd", "twd" };
    }
}
