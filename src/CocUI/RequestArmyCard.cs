/*
 * Controls the troop-request entry for the player's EmpireCastle. It has three states:
 * requestable, castle full, and waiting for the request interval to pass. Init fetches the castle
 * from the build scene, hooks a full-castle handler and picks the starting state from fullHoused
 * and the time since lastRequestTime. OnClick shows a tip in the two blocked states. Otherwise it
 * sends the request, records the server time and switches to waiting. While waiting, Update counts
 * down each frame and returns to requestable when the interval runs out.
 */
using UnityEngine;

namespace CocUI
{
    public class RequestArmyCard : MonoBehaviour
    {
        public enum State
        {
            Request,        // 可索要
            Full,           // 超过上限
            InInterval,     // 使用时间未到，不可索取
        }

        public UISprite bg;
        public UILabelEx lblInfo;
        public UILabelEx lblNext;
        public UILabelEx lblTime;
        State mState;

        //保存Empire数据
        private EmpireCastle mCastle;

        //条目被点击
        public void OnClick()
        {
            // Each blocked state gets its own tip and stops here, so no request is sent.
            if (mState == State.Full)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CASTLEFULL);
                return;
            }
            else if (mState == State.InInterval)
            {
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_WAITFORDONATE);
                return;
            }

            //请求士兵
            if (mCastle != null)
            {
                DalteRen.instance.RequestArmy(mCastle.curHoursed, mCastle.housingSpace);
                DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_TROOPREQUEST);
                // Stamped with server time so that both Init and the countdown in Update measure
                // from the same clock.
                mCastle.lastRequestTime = (int)DalteRen.instance.GetServerTime();
                NextRequest();

                WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
            }
        }

        //初始化
        public void Init()
        {
            mCastle = WOECamera.instance.buildSceneManager.empireCastle;

            if (null == mCastle)
            {
                return;
            }

            // The handler is attached only if the castle has none, so a handler already in place
            // is kept.
            if (mCastle.castleFullEventHandler == null)
            {
                mCastle.castleFullEventHandler = new EmpireCastle.CastleFullEventHandler(CastleFullEventHandler);
            }

            if (mCastle.fullHoused)
            {
                CastleFull();
            }
            else if (DalteRen.instance.GetServerTime() - mCastle.lastRequestTime < mCastle.requestInterval)
            {
                NextRequest();
            }
            else
            {
                CanRequest();
            }
        }

        //军队满了
        void CastleFullEventHandler()
        {
            CastleFull();
        }

        //可请求了
        void RequestIntervalOver()
        {
            CanRequest();
        }

        //使用时间未到，不可索取
        void NextRequest()
        {
            lblInfo.gameObject.SetActive(false);
            lblNext.gameObject.SetActive(true);
            lblTime.gameObject.SetActive(true);
            lblNext.localizationId = "PM_NEXTREQUEST";
            mState = State.InInterval;

            // grayScale 1 greys the background in both blocked states; CanRequest sets it back to
            // 0.
            bg.grayScale = 1;
        }

        //超过上限
        void CastleFull()
        {
            lblInfo.gameObject.SetActive(false);
            lblNext.gameObject.SetActive(true);
            lblTime.gameObject.SetActive(false);
            lblNext.localizationId = "PM_CASTLEFULL";
            mState = State.Full;

            bg.grayScale = 1;
        }

        //可索取
        void CanRequest()
        {
            lblInfo.gameObject.SetActive(true);
            lblNext.gameObject.SetActive(false);
            lblTime.gameObject.SetActive(false);
            mState = State.Request;

            bg.grayScale = 0;
        }

        void Update()
        {
            // Only the waiting state changes over time; Full stays until another state method is
            // called.
            if (mState == State.InInterval)
            {
                // With the numbers above, 600 - (1400 - 1000) = 200 seconds remain; the value can
                // go negative before the check below.
                int time = mCastle.requestInterval - ((int)DalteRen.instance.GetServerTime() - mCastle.lastRequestTime);
                lblTime.text = WOEUtility.ConvertToString(time);
                if (time <= 0)
                {
                    CanRequest();
                }
            }
        }
    }
}
