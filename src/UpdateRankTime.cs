using UnityEngine;
using System;
using Conf;

/// <summary>
/// Turns its UILabel into a countdown to the award time of the selected rank type, updated about
/// once a second.
/// </summary>
public class UpdateRankTime : MonoBehaviour {
    public enum RankType
    {
        EmpireRank = 0,
        PlayerRank = 1,
        CaesarRank = 2,
    }

    public RankType rankType = RankType.EmpireRank;
    UILabel txtTime = null;
    float time = 0.0f;

    void Start() {
        txtTime = this.gameObject.GetComponent<UILabel>();
    }

    void Update() {
        if (this.gameObject.activeSelf) {
            time += Time.deltaTime;
            // The timer is reset to zero rather than reduced by one, so each update comes slightly
            // more than one second after the last.
            if (time > 1.0f) {
                time = 0.0f;
                if (null != txtTime) {
                    int endTime = -1;
                    if (rankType == RankType.EmpireRank) {
                        endTime = PlayerManager.instance.EmpireRankAwardTime;
                    } else if (rankType == RankType.PlayerRank) {
                        endTime = PlayerManager.instance.PlayerRankAwardTime;
                    } else if (rankType == RankType.CaesarRank) {
                        endTime = PlayerManager.instance.CaesarRankAwardTime;
                    }
                    int nowTime = Convert.ToInt32(DalteRen.instance.GetServerTime());
                    
                    // An award time of -1 shows the event-not-started text.
                    if (endTime == -1)
                    {
                        txtTime.text = Conf.LangMappingKeys.WM_EVENTNOTSTART;
                    }
                    else if (nowTime > endTime)
                    {
                        SnsGameManager.instance.NeedUpdateAwardTime();
                    }
                    else
                    {
                        // The remaining time is endTime minus the server time, formatted by
                        // WOEUtility.
                        txtTime.text = WOEUtility.ConvertToString(endTime - nowTime);
                    }
                    
                }

            }
        }
    }
}
