/*
 * Fills one entry of the server selection list from a ServerData record and, when clicked, makes
 * that server the player's current one. Init copies the fields it needs for the click and sets the
 * name, player count, load state and governor labels; a card without a count label stops after the
 * name. OnClick only acts when Init was given a callback. It writes the server id, name, world-war
 * unlock level and the feature switches into the player and runtime game settings, updates the
 * site ids unless the site is KOPLAYER, and then invokes the callback.
 */
using UnityEngine;
using System;
using Conf;

/// <summary>
/// 选择服务器卡片
/// </summary>
public class ServerCard : MonoBehaviour
{
    public UILabelEx serverName;
    public UILabelEx serverCount;
    public UILabelEx serverState;
    public UISprite senateFlag;
    public UILabel senateName;
    public UISprite caesarFlag;
    public UILabel caesarName;

    int mServerID;
    string mServerName;
    int mWbTownLimit;
    Action mDlgClick;
    int mHasEWar;
    GetVirtualServersEvent.ServerData mData;
    public void Init(Action dlg, GetVirtualServersEvent.ServerData data)
    {
        bool haveGovernor = false;
        mDlgClick = dlg;

        serverName.gameObject.SetActive(true);

        serverName.text = data.name;
        mServerID = data.serverID;
        mServerName = data.name;
        mWbTownLimit = data.wb_townLimit;
        mData = data;
        mHasEWar = data.has_ewar;
        // Cards whose prefab has no count label show only the server name, and the state and
        // governor widgets are left untouched.
        if (null == serverCount)
        {
            return;
        }

        serverState.transform.parent.gameObject.SetActive(true);

        serverCount.text = data.number + Conf.LangMappingKeys.FLT_SERVER;

        SetServerState(data);

        haveGovernor = false;
        senateFlag.gameObject.SetActive(haveGovernor);
        senateName.gameObject.SetActive(haveGovernor);

        if (haveGovernor)
        {
            senateFlag.spriteName = "ES" + data.senate.flag;
            senateName.text = data.senate.name;
        }

        // The governor row is always activated, and only the flag depends on whether a governor
        // exists; the name label shows either the nickname or the no-Caesar text.
        haveGovernor = (null != data.governor);
        caesarFlag.transform.parent.gameObject.SetActive(true);  
        caesarFlag.gameObject.SetActive(haveGovernor);

        if (haveGovernor)
        {
            caesarFlag.spriteName = "ES" + data.governor.flag;
            string gName = data.governor.nickname;
            // The nickname goes through the ban-word filter before display.
            gName = Conf.BaseConf<Conf.BanConfManager>.Instance.GetBanStringEx(gName);
            caesarName.text = gName;
        }
        else
        {
            caesarName.text = Conf.LangMappingKeys.FLT_NoCaesar;
        }
    }

    /// <summary>
    /// State 0, 1 and 2 set the normal, busy and crowded text with their own tint values; any other
    /// state leaves the label as it was.
    /// </summary>
    void SetServerState(GetVirtualServersEvent.ServerData data)
    {
        int nState = data.server_state;
        switch (nState)
        {
            case 0:
                serverState.grayScale = 0.0077f;
                serverState.brightness = 0.0099f;
                serverState.text = Conf.LangMappingKeys.FLT_SERVERNORMAL;
                break;
            case 1:
                serverState.grayScale = 0.9962f;
                serverState.brightness = 0.0099f;
                serverState.text = Conf.LangMappingKeys.FLT_SERVERBUSY;
                break;
            case 2:
                serverState.grayScale = 0.99f;
                serverState.brightness = 0.0099f;
                serverState.text = Conf.LangMappingKeys.FLT_SERVERCROWD;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Called by NGUI's click message on this object; it does nothing unless Init received a
    /// callback.
    /// </summary>
    void OnClick()
    {
        if (null != mDlgClick)
        {
            PlayerManager.instance.Player.SERVER_ID = mServerID;
            PlayerManager.instance.Player.SERVER_NAME = mServerName;

            PlayerManager.instance.Player.UnlockWorldWarLevel = this.mWbTownLimit;

            // The e-war switch is stored from the copied field, while the artifact, wonder and
            // fight switches come from the stored ServerData.
            BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasEWar", this.mHasEWar);

            if (null != this.mData)
            {
                BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasArtifact", this.mData.has_artifact);
                BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasWonder", this.mData.has_wonder);
                BaseConf<Conf.GameSettingsConfManager>.Instance.AddRuntimeConfig("hasFight", this.mData.has_fight);
            }

			PlatformConfig.SITE_ID site = (PlatformConfig.SITE_ID)mData.site_id;
			// For a KOPLAYER server the platform site id, the player's SITE_ID and DT_ID keep
			// their current values.
			if( PlatformConfig.SITE_ID.KOPLAYER != site )
			{
            	var svConfig = AssetsHelper.Instance.SvConfig;
            	svConfig.platformCf.site_id = site;
            	PlayerManager.instance.Player.SITE_ID = mData.site_id;
            	PlayerManager.instance.Player.DT_ID = DalteRen.instance.GetHardID();
			}

            // The callback runs last so that its handler sees the player and settings already
            // pointing at the chosen server.
            mDlgClick();
        }
    }
}
