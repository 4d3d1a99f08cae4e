/*
 * Holds inspector references for one achievement card: a reward grid, a background, an accept
 * button, hint and button labels, two preset hint positions, and a callback field that receives
 * the card.
 */
using UnityEngine;
using System.Collections.Generic;
using Inv;
using Conf;

public class DailyAchieveCardUI : MonoBehaviour
{
    public UICenterGrid itemGrids;
    public UISprite spriteBg;
    public UIButton btnAccept;
    public UILabel txtHint;
    public UILabel txtBtn;

    private List<SystemGiftBlockUI> mSystemGifts;
    private List<UIItemRef> mItemGifts;
    private AchieveConfig mAchieveCfg;

    public System.Action<DailyAchieveCardUI> evtOnAcceptClick;
    public Vector3 noRewardsHintPos = new Vector3(-118.0f, 10.0f, -10.0f);
    public Vector3 normalHintPos = new Vector3(-80.0f, -43.0f,-10.0f);
}
