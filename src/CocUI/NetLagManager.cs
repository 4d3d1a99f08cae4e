/*
 * Shows a network-lag UI while the network event layer retries: the first retry starts a timer
 * that shows the UI after mDuration seconds, later retries show it at once, and a count of zero or
 * less hides it. Instance lazily creates one copy from a Resources prefab under the popup tips'
 * parent. Init must be called to hook OnSnsRetry into NSSnsEvent.
 */
using UnityEngine;

namespace CocUI
{
    /// <summary>
    /// 网络超时管理器
    /// </summary>
    public class NetLagManager : MonoBehaviour
    {
        enum NetSk
        {
            None = 0,
            Waiting,
            Display,
            Done,
        };
        public GameObject goUis;
        public float mDuration = 2.0f;  // 弹出播放时间
        float mElapseTime;              // 等待时间
        NetSk mState;

        static NetLagManager sInstance = null;
        public static NetLagManager Instance
        {
            get
            {
                // Creating through Instance places the copy at zero local position and unit scale
                // under that parent; IsCreated checks for a copy without creating one.
                if (null == sInstance)
                {
                    NetLagManager manager = Resources.Load<NetLagManager>("NetLag/NetLagManager");
                    sInstance = Instantiate(manager);
                    Transform father = DalteRen.instance.popupTips.transform.parent;
                    sInstance.transform.SetParent(father);
                    sInstance.transform.localPosition = Vector3.zero;
                    sInstance.transform.localScale = Vector3.one;
                }
                return sInstance;
            }
        }

        public static bool IsCreated
        {
            get
            {
                return (null != sInstance);
            }
        }

        public void Init()
        {
            NSSnsEvent.sOnRetryTrigger = OnSnsRetry;
        }

        /// <summary>
        /// Clearing the static callback stops retry events from reaching a destroyed object.
        /// </summary>
        void OnDestroy() { sInstance = null; NSSnsEvent.sOnRetryTrigger = null; }

        void Update()
        {
            switch (mState)
            {
                case NetSk.Waiting:
                    mElapseTime += Time.deltaTime;
                    // With mDuration 2.0, the UI appears on the first frame where the summed
                    // deltaTime passes 2 seconds; Display and Done do nothing per frame.
                    if (mElapseTime > mDuration)
                    {
                        mElapseTime = 0.0f;
                        goUis.SetActive(true);
                        mState = NetSk.Display;
                    }
                    break;
                case NetSk.Display:
                    break;
                default:
                    break;
            }
        }

        void OnSnsRetry(int cnt)
        {
            // Any positive count resets the timer; a count of 1 waits, and 2 or more displays the
            // UI immediately.
            if(cnt>0)
            {
                mElapseTime = 0.0f;
                if (cnt == 1) // 第一次重连,等待一秒
                {
                    mState = NetSk.Waiting;
                }
                else
                {
                    goUis.SetActive(true);
                    mState = NetSk.Display;
                }
            }
            else
            {
                if (goUis.activeSelf)
                {
                    goUis.SetActive(false);
                }

                mElapseTime = 0.0f;
                mState = NetSk.Done;
            }
        }
    }
}
