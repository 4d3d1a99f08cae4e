/*
 * The base component for payment platform proxies. CocInit registers the instance as the static
 * Current and calls the init callback at once. CocStartSdkPay creates a GUID order and builds its
 * form with NewOrderForm, where subclasses add fields through SetFormCustomParameter. It then
 * queues the form with FileDownloadManager, with this object as listener. OnFileDownloadFinished
 * passes the server reply to CocPay, which subclasses override to start the real payment.
 * processPay is a coroutine path that posts directly and calls CocPay only on an error-free ok
 * reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DalsaVan;
using IxleRia;
using UnityEngine;

namespace NordaNor
{
    public abstract class IPlatform : MonoBehaviour, IFileDownload
    {
        /// <summary>
        /// While set, the mode is added to every order form.
        /// </summary>
        private PayData mPayMode;//用户选择的支付方式,不要用静态的，有时候会上一次的选择，在外面持久记录下来
        protected List<PayData> mSolutions;//合作商支持的支付方式
        /// <summary>
        /// Passed unchanged as the retry setting when the order request is queued.
        /// </summary>
        protected int mRetryTimes = -1;

        protected Action mInitDlg;
        protected Action<string, string> mDownloadDlg;
        public Action mOrderDlg;

        protected IPlatform() { }

        private static IPlatform sCurrent = null;
        public static IPlatform Current
        {
            get { return sCurrent; }
        }

        /// <summary>
        /// 用户选择的支付方式
        /// </summary>
        public PayData PayMode
        {
            get { return mPayMode; }
            set { mPayMode = value; }
        }
        public virtual List<PayData> PaySolutions
        {
            get { return mSolutions; }
        }

        public virtual List<string> listPayNames
        {
            get { return null; }
        }

        public virtual void CocInit(Action dlg)
        {
            // A later platform replaces an earlier one; the error is only logged.
            if (null != sCurrent)
            {
                Debug.LogError("I have a platform proxy = " + sCurrent);
            }
            sCurrent = this;
            mInitDlg = dlg;
            if (null != mInitDlg)
                mInitDlg();
        }

        public virtual void CocLogin()
        {
            // After a one-second wait, logs in with the device's hard id through Get91PassPort.
            StartCoroutine(LoginResult(1));
        }

        protected virtual int CocPay(string orderId, string package_id, string productId, string productName, int productOrignalPrice, int productPrice, string uid, string desc)
        {
            return 0;
        }

        public virtual void CocStartSdkPay(string package_id, string productId, string productName, double productOrignalPrice, double productPrice, string uid)
        {
            string orderId = System.Guid.NewGuid().ToString();
            OrderData data = new OrderData();
            data.orderId = orderId;
            data.package_id = package_id;
            data.productId = productId;
            data.goodsInfo = productName;
            // Prices are cast to int; for example, 6.99 becomes 6.
            data.amount = (int)productOrignalPrice;
            data.paid_amount = (int)productPrice;
            data.uid = uid;

            //1. create a web form
            WWWForm form = NewOrderForm(data.orderId, data.package_id, data.amount, data.paid_amount, data.uid);

            // data travels with the request, and OnFileDownloadFinished expects an OrderData in
            // args before it calls CocPay.
            FileDownloadManager.Instance.AddFile(AssetsHelper.Instance.SvConfig.platformCf.order_url, form, null, this, data, mRetryTimes);
        }

        protected IEnumerator processPay(string package_id, string product_id, string goodsInfo, int amount, int paid_amount, string uid)
        {
            string orderId = System.Guid.NewGuid().ToString();
            WWWForm form = NewOrderForm(orderId, package_id, amount, paid_amount, uid);
            WWW www = new WWW(AssetsHelper.Instance.SvConfig.platformCf.order_url, form);
            yield return www;
            // Success needs a finished request, no error and a body of exactly ok. That ok string
            // is what CocPay receives as desc.
            if (www.isDone && string.IsNullOrEmpty(www.error) && "ok" == www.text)
            {
                string desc = www.text;
                CocPay(orderId, package_id, product_id, goodsInfo, amount, paid_amount, uid, desc);
            }
            else
            {
                DalteRen.instance.popupTips.PushTip(www.text);
            }
        }

        protected IEnumerator LoginResult(float delay)
        {
            yield return new WaitForSeconds(delay);
            string userId = DalteRen.instance.GetHardID();
            DalteRen.instance.Get91PassPort(userId);
        }

        protected virtual WWWForm NewOrderForm(string orderId, string package_id, int amount, int paid_amount, string uid)
        {
            int site_id = ServerConfig.IntSiteID;
            Hashtable hs = new Hashtable();
            hs.Add("transaction_id", orderId);
            hs.Add("amount", amount.ToString());
            hs.Add("paid_amount", paid_amount.ToString());
            hs.Add("uid", uid);
            hs.Add("game_id", AssetsHelper.Instance.SvConfig.platformCf.appKey);
            hs.Add("package_id", package_id);
            hs.Add("sku_unit", AssetsHelper.Instance.SvConfig.platformCf.sku_unit.ToString());
            hs.Add("site_id", site_id.ToString());
            hs.Add("custom_parameters", "uin=" + PlayerManager.instance.Player.DT_ID);
            // mode is present only when a pay mode was chosen, and AUnknowPlatform checks for this
            // key.
            if (mPayMode != null)
            {
                hs.Add("mode", mPayMode.mode);
            }
            // Runs after the common fields are added, so subclasses can overwrite or add entries
            // before the form is built.
            SetFormCustomParameter(hs);
            WWWForm form = new WWWForm();
            // Hashtable enumeration order is not defined, so fields may reach the form in any
            // order.
            foreach (DictionaryEntry kv in hs)
            {
                form.AddField(kv.Key.ToString(), kv.Value.ToString());
            }
            return form;
        }
        protected virtual void SetFormCustomParameter(Hashtable form)
        {
        }

        protected virtual void OnCreateOrderFailed() { }

        public void OnFileDownloadFinished(string fName, string text, byte[] bts, object args)
        {
            // A null byte array counts as a failed request, so neither CocPay nor mDownloadDlg is
            // called.
            if (bts == null)
            {
                Debug.LogError("Create order failed!" + text);
                return;
            }
            OrderData data = args as OrderData;
            if (data != null)
            {
                CocPay(data.orderId, data.package_id, data.productId, data.goodsInfo, data.amount, data.paid_amount, data.uid, text);
            }
            if (null != mDownloadDlg)
            {
                mDownloadDlg(fName, text);
            }
        }
    }
}
