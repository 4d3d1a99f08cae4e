/*
 * A castle troop request button run by a three-state machine. Init picks Full when the castle is
 * fully housed, InInterval while fewer than requestInterval seconds have passed since
 * lastRequestTime, and Request otherwise. It also registers a handler so the castle can switch the
 * button to Full. OnClick shows a tip in the blocked states; otherwise it sends the request,
 * stamps lastRequestTime with the server time and enters InInterval. Update counts down each frame
 * and returns to Request at zero, and every state change also sets which labels show and whether
 * the background is grey.
 */
using UnityEngine;
using Conf;
using Gof;

public class BORequestArmy : BuildingOperate
{
    public enum State
    {
        Request,
        Full,
        InInterval
    }

    public UISprite         bg;
    public UILabelEx        lblInfo;
    public UILabelEx        lblNext;
    public UILabelEx        lblTime;

    private State           mState;
    private EmpireCastle    mCastle;

    protected override void OnClick()
    {
        if (mState == State.Full)
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_CASTLEFULL);
            return;
        }
        if (mState == State.InInterval)
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_WAITFORDONATE);
            return;
        }

        if (mCastle != null)
        {
            DalteRen.instance.RequestArmy(mCastle.curHoursed, mCastle.housingSpace);
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.SCM_TROOPREQUEST);
            // The stamp is set before NextRequest, so Update counts down from this moment.
            mCastle.lastRequestTime = (int)DalteRen.instance.GetServerTime();
            NextRequest();
            WOECamera.instance.buildSceneManager.UpdateBuildingOperate();
        }
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
        mCastle = building as EmpireCastle;
        if (mCastle == null)
            return;

        // Registers only when no handler is set, so a handler that is already present stays in
        // place.
        if (mCastle.castleFullEventHandler == null)
        {
            mCastle.castleFullEventHandler = CastleFullEventHandler;
        }
        if (mCastle.fullHoused)
        {
            CastleFull();
        }
        else if ((int)DalteRen.instance.GetServerTime() - mCastle.lastRequestTime < mCastle.requestInterval)
        {
            // Example: an interval of 600, a last request at 1000 and a server time of 1200 give
            // 200 < 600, so the countdown state is shown.
            NextRequest();
        }
        else
        {
            CanRequest();
        }
    }

    private void CastleFullEventHandler()
    {
        CastleFull();
    }

    private void RequestIntervalOver()
    {
        CanRequest();
    }

    private void NextRequest()
    {
        lblInfo.gameObject.SetActive(false);
        lblNext.gameObject.SetActive(true);
        lblTime.gameObject.SetActive(true);

        lblNext.localizationId = "PM_NEXTREQUEST";

        mState = State.InInterval;
        bg.grayScale = 1;
    }

    private void CastleFull()
    {
        lblInfo.gameObject.SetActive(false);
        lblNext.gameObject.SetActive(true);
        lblTime.gameObject.SetActive(false);

        lblNext.localizationId = "PM_CASTLEFULL";

        mState = State.Full;
        bg.grayScale = 1;
    }

    private void CanRequest()
    {
        lblInfo.gameObject.SetActive(true);
        lblNext.gameObject.SetActive(false);
        lblTime.gameObject.SetActive(false);

        mState = State.Request;
        bg.grayScale = 0;
    }

    private void Update()
    {
        if (mState == State.InInterval)
        {
            // With an interval of 600, a last request at 1000 and a time of 1450, 150 seconds
            // remain; at 0 or below the button returns to Request.
            int leftSeconds = mCastle.requestInterval - ((int)DalteRen.instance.GetServerTime() - mCastle.lastRequestTime);

            lblTime.text = WOEUtility.ConvertToString(leftSeconds);

            if (leftSeconds <= 0)
            {
                CanRequest();
            }
        }
    }

    public override string type
    {
        get
        {
            return "OPERATE_RequestArmy";
        }
    }
}
