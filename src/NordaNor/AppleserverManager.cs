/*
 * Verifies App Store receipts by posting them, one at a time, to Apple's verifyReceipt endpoint
 * from a state machine driven by Update. ValidateReceipt queues a receipt and sets the state to
 * Done. Done reports the previous receipt's result, takes the next queued receipt and moves to
 * SendToOnline, which posts it and waits. OnFileDownloadFinished reads the reply status and either
 * resends the receipt to the sandbox URL or records a result and returns to Done. Once any
 * non-refresh receipt has passed, later non-refresh calls succeed at once without a request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using DalsaVan;
using UnityEngine;
using SgJson;

namespace NordaNor
{
    public class AppleserverManager : MonoBehaviour, IFileDownload 
    {
        const int cValidatedStatus  = 0;
        const int cSandboxStatus    = 21007;    //21007 ——receipt是Sandbox receipt，但却发送至生产系统的验证服务

        const int cCheatStatus      = 21002;    //The data in the receipt-data property is malformed or missing.

        const string cAppleOnlineUrl    = @"https://buy.itunes.apple.com/verifyReceipt";
        const string cAppleSandboxUrl   = @"https://sandbox.itunes.apple.com/verifyReceipt";


        public class AppleInAppData {
            public string quantity = string.Empty;
            public string product_id = string.Empty;
            public string transaction_id = string.Empty;
            public string purchase_date = string.Empty;
        }

        public class AppleReceiptData {
            public List<AppleInAppData> in_app;
        }

        public class AppleServerResponeData {
            public int status;
            public AppleReceiptData receipt;
            public string environment = string.Empty;   //"Environment":"Sandbox" or "Production"
        }

        public enum CheckedSk {
            None = 0,
            Cheat = 1,
            Failed = 2,
            Success = 3,
            InAppIsEmpty = 4,
        }

        /// <summary>
        /// One queued request; result starts as None and stays None when the reply status isn't
        /// recognised, and the callback then receives None.
        /// </summary>
        class SendReceiptData {
            public bool isRefresh;
            public Action<CheckedSk, string> resultDlg;

            public CheckedSk result = CheckedSk.None;

            public string receipt = string.Empty;
        }

        enum UploadSk {
            None                = 0,

            SendToOnline        = 1,
            SendToSandbox       = 2,
            Waiting             = 3,

            Done                = 4,

            FinishAll           = 5,
        }

        bool mValidateChecked;

        List<SendReceiptData> mReceipts = null;
        SendReceiptData mPendingReceipt = null;
        /// <summary>
        /// None and FinishAll do nothing, so the machine starts again only when ValidateReceipt
        /// sets Done.
        /// </summary>
        UploadSk mState = UploadSk.None;

        public AppleserverManager() {}
        
        void Awake() {
            Init();
        }

        void Update() {
            switch(mState) {
            case UploadSk.None:
                break;
            case UploadSk.SendToOnline: {
                    if(null == mPendingReceipt) {
                        // With no pending receipt there is nothing to post, so Done is used to
                        // pull the next one from the queue.
                        mState = UploadSk.Done;
                        break;
                    }
                    byte[] bts = GetReceiptBtyes(mPendingReceipt.receipt);
                    // The receipt string travels as the download's args; the reply handler reads
                    // mPendingReceipt instead.
                    FileDownloadManager.Instance.AddFile(cAppleOnlineUrl, bts, this, mPendingReceipt.receipt);
                    mState = UploadSk.Waiting;
                }
                break;
            case UploadSk.SendToSandbox: {
                    byte[] bts = GetReceiptBtyes(mPendingReceipt.receipt);
                    FileDownloadManager.Instance.AddFile(cAppleSandboxUrl, bts, this, mPendingReceipt.receipt);
                    mState = UploadSk.Waiting;
                }
                break;
            case UploadSk.Waiting:
                break;
            case UploadSk.Done: {
                    // The finished receipt is reported before the next one is taken, so callbacks
                    // fire in queue order.
                    DowithPendingReceipt();
                    if(mReceipts.Count <= 0) {
                        mState = UploadSk.FinishAll;
                        break;
                    }

                    mPendingReceipt = mReceipts[0];
                    // The queue is first in, first out: the head entry becomes pending and is
                    // removed from the list.
                    mReceipts.Remove(mPendingReceipt);
                    mState = UploadSk.SendToOnline;
                }
                break;
            case UploadSk.FinishAll:
                break;
            }
        }

        byte[] GetReceiptBtyes(string receipt) {
            System.Collections.Hashtable table = new System.Collections.Hashtable();
            // Reads the pending receipt rather than the parameter; at both call sites they are the
            // same string.
            table.Add("receipt-data", mPendingReceipt.receipt);
            string text = RuntimeJSON.jsonEncode(table);
            byte[] bts = System.Text.Encoding.UTF8.GetBytes(text);
            return bts;
        }

        void DowithPendingReceipt() {
            if(null == mPendingReceipt)
                return;
            if(null != mPendingReceipt.resultDlg) {
                mPendingReceipt.resultDlg(mPendingReceipt.result, mPendingReceipt.receipt);
            }
            mPendingReceipt = null;
        }

        void Init() {
            if(null == mReceipts)
                mReceipts = new List<SendReceiptData>();
        }

        public void ValidateReceipt(string receipt, Action<CheckedSk, string> dlg, bool bRefresh) {
            // A refresh always sends a request, while a non-refresh call is skipped once any
            // non-refresh receipt has succeeded.
            if(!bRefresh && mValidateChecked) {
                if(null != dlg)
                    dlg(CheckedSk.Success, receipt);
                return;
            }
            
            Init();

            SendReceiptData sDt = new SendReceiptData();
            sDt.isRefresh = bRefresh;
            sDt.receipt = receipt;
            sDt.resultDlg = dlg;
            
            mReceipts.Add(sDt);
            mState = UploadSk.Done;
        }

        public void OnFileDownloadFinished(string fName, string text, byte[] bts,  object args) {
            if(null == mPendingReceipt)
                return;
            if(null == bts)
                return;

            //判断是否是沙盒验证
                
            try {
                Hashtable ht = RuntimeJSON.jsonDecode(text) as Hashtable;
                AppleServerResponeData reData = JsonDataReflector.Instance.getCustomObjectFromJsonData<AppleServerResponeData>(ht);
                // Status 21002 is reported to the caller as Cheat.
                if(cCheatStatus == reData.status) {
                    mPendingReceipt.result = CheckedSk.Cheat;
                    mState = UploadSk.Done;
                }
                else if(cSandboxStatus == reData.status) {
                    // The same receipt is posted again to the sandbox URL, and that reply goes
                    // through these same status checks.
                    mState = UploadSk.SendToSandbox;
                }
                else if(cValidatedStatus == reData.status) {
                    // Status 0 alone isn't enough: the receipt must hold at least one in_app
                    // entry, otherwise the result is InAppIsEmpty.
                    bool checkResult = reData.receipt != null && reData.receipt.in_app != null && reData.receipt.in_app.Count > 0;
                    if(checkResult) {
                        // Only a non-refresh success sets the flag that lets later non-refresh
                        // calls skip the request.
                        if(!mPendingReceipt.isRefresh)
                            mValidateChecked = true;
                        mPendingReceipt.result = CheckedSk.Success;
                    }
                    else {
                        mPendingReceipt.result = CheckedSk.InAppIsEmpty;
                    }
                    mState = UploadSk.Done;
                }
                else {
                    // Any other status finishes the receipt with its result still None.
                    mState = UploadSk.Done;
                }
            }
            catch (Exception ex) {
                Debug.Log("Check failed " + ex.Message);
                // A reply that can't be parsed sends the pending receipt to the production URL
                // again.
                mState = UploadSk.SendToOnline;
            }
		}
    }
}
