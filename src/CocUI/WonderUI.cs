/*
 * Shows the wonder scene's currency and buttons as a single panel. Open creates it hidden under
 * tRoot, and Init finds any unassigned children by path. SetShopView registers it as an observer
 * of the player's wonder data so OnDataChanged refreshes the labels. ShowReload and HideReload
 * track the selected wonder building. OnReloadClick sends an enhance request for it, and the reply
 * updates the scene and copies the new currency into the observed data.
 */
using UnityEngine;
using IxleRia;
using Gof;

namespace CocUI
{
    public class WonderUI : MonoBehaviour, Gof.IWoeObserver
    {
        private const string cResName = "WonderUI";

        public UILabel txtGold;
        public UILabel txtSilver;

        /// <summary>
        /// Found by child path in Init, which leaves them null if the path is absent.
        /// </summary>
        GameObject txtRoot;
        GameObject btnShop;
        GameObject btnReload;

        WonderBuilding mSelBld = null;
        SnsWonder.GetWonderDataEvent.ServerWonderData mData = null;

        public static WonderUI sInstance = null;
        public static WonderUI Open(Transform tRoot)
        {
            // Awake also sets sInstance during Instantiate, so only the first call creates a
            // panel.
            if (null != sInstance)
            {
                return sInstance;
            }

            WonderUI pfb = Resources.Load<WonderUI>(cResName);
            sInstance = (WonderUI)Instantiate(pfb);
            sInstance.transform.SetParent(tRoot);
            sInstance.transform.localPosition = Vector3.zero;
            sInstance.transform.localScale = Vector3.one;
            // Created hidden; the caller decides when to show it.
            sInstance.gameObject.SetActive(false);

            sInstance.Init();

            return sInstance;
        }

        void Awake()
        {
            sInstance = this;
        }

        void OnDestroy()
        {
            // Unregistering keeps the wonder data from calling back into a destroyed panel.
            if (null != mData)
            {
                mData.Observer.RemoveObserver(this);
            }
            sInstance = null;
        }

        public void SetShopView()
        {
            // Removes the observer from the previous data first, so switching data never leaves
            // two registrations.
            if (null != mData)
            {
                mData.Observer.RemoveObserver(this);
            }
            mData = PlayerManager.instance.WonderData;
            if (null != mData)
            {
                mData.Observer.AddObserver(this);
                // Refreshes at once instead of waiting for the next change.
                OnDataChanged();
            }
        }

        public void Init()
        {
            // Only null fields are looked up, so references set in the inspector are kept.
            if (null == txtRoot)
            {
                txtRoot = transform.Find("AnchorTopLeft").gameObject;
            }

            if (null == txtGold)
            {
                Transform trans = transform.Find("AnchorTopLeft/txtCurrency/txtGold");
                txtGold = trans.GetComponent<UILabel>();
            }

            if (null == txtSilver)
            {
                Transform trans = transform.Find("AnchorTopLeft/txtCurrency/txtSilver");
                txtSilver = trans.GetComponent<UILabel>();
            }

            if (null == btnShop)
            {
                btnShop = transform.Find("ARC/btnShop").gameObject;
            }

            if (null == btnReload)
            {
                btnReload = transform.Find("ABC/btnReload").gameObject;
            }
            // The reload button stays hidden until ShowReload picks a building.
            if (null != btnReload)
            {
                btnReload.SetActive(false);
            }
        }

        public void ShowReload(WonderBuilding bld)
        {
            mSelBld = bld;

            if (null != btnReload)
            {
                btnReload.SetActive(true);
            }
        }

        public void HideReload()
        {
            mSelBld = null;

            if (null != btnReload)
            {
                btnReload.SetActive(false);
            }
        }

        private void OnClickWonderReturn()
        {
            CloudFadeUI.instance.FadeIn();
            // CloudFadeInEnd runs when the fade ends and switches back to the build scene.
            CloudFadeUI.instance.animEndDelegate = new CloudFadeUI.AnimEndDelegate(CloudFadeInEnd);
        }

        void CloudFadeInEnd()
        {
            CocGameManager.instance.WonderToBuild();
        }

        private void OnShopClick()
        {
            WoeLuaProxy.Instance.EnterWonderShop();
        }

        public void OnReloadClick()
        {
            if (null == mSelBld)
            {
                return;
            }

            string guid = PlayerManager.instance.Player.GUID;
            // The request targets the building chosen by ShowReload.
            int uid = mSelBld.Data.uniqueID;

            SnsWonder.EnhanceWonderDataEvent enEvent = new SnsWonder.EnhanceWonderDataEvent();
            enEvent.SetData(guid, uid);
            enEvent.SetSnsDlg(OnReloadDataReceived);
            NSSnsProxy.Instance.addToSendQueue(enEvent);

            // Clears the selection right after sending, so a second click sends nothing until
            // ShowReload is called again.
            HideReload();
        }

        private void OnReloadDataReceived(NSSnsEvent evt)
        {
            // Ignores other event types, a non-zero code and scenes that aren't the wonder scene.
            if (!(evt is SnsWonder.EnhanceWonderDataEvent))
            {
                return;
            }
            SnsWonder.EnhanceWonderDataEvent enEvent = evt as SnsWonder.EnhanceWonderDataEvent;

            if (0 != (int)enEvent.code)
            {
                return;
            }

            WonderSceneManager mgr = WOECamera.instance.activeSceneManager as WonderSceneManager;
            if (null == mgr)
            {
                return;
            }

            SnsWonder.EnhanceWonderDataEvent.ServerEnhanceData sData = enEvent.Data;

            if (null != sData.build_data)
            {
                mgr.SetChangedWonderData(sData.build_data);
            }

            if (null != sData.currency)
            {
                // Copies matching properties into the observed currency object, then refreshes the
                // labels from it.
                SgJson.JsonDataReflector.Instance.CopySamePropertyValue(sData.currency, mData.currency);
                OnDataChanged();
            }
        }

        /// <summary>
        /// The labels update in any scene, but the buttons change only in the wonder scene. The
        /// reload button hides on every refresh, and the currency and shop show only in the home
        /// wonder.
        /// </summary>
        public void OnDataChanged()
        {
            if (null == mData)
            {
                return;
            }

            txtGold.text = mData.currency.wonder_gold.ToString();
            txtSilver.text = mData.currency.wonder_sliver.ToString();

            WonderSceneManager mgr = WOECamera.instance.activeSceneManager as WonderSceneManager;

            if (null == mgr)
            {
                return;
            }

            btnReload.SetActive(false);

            if (mgr.InHomeWonder)
            {
                txtRoot.SetActive(true);       //  Update gold silver 
                btnShop.SetActive(true);
            }
            else
            {
                txtRoot.SetActive(false);       //  Update gold silver 
                btnShop.SetActive(false);
            }
        }
    }
}
