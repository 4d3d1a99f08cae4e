/*
 * Rate-limits sending in three chat channels (empire, world, recruit), each with its own cooldown
 * in whole seconds taken from one pipe-separated config string. A Click method starts its
 * channel's timer and returns true; while that timer runs it instead pushes a red tip with the
 * seconds left and returns false. FixedUpdate advances each running timer and clears its flag once
 * the configured length is reached. init must run before any click, since the cooldown lengths are
 * only set there.
 */
using UnityEngine;
using Conf;
using System;

public class ButtonEnableCD : MonoBehaviour
{
    int gDefaultCD;
    int wDefaultCD;
    int rDefaultCD;

    float gCurrCD;
    float wCurrCD;
    float rCurrCD;

    bool gCount;
    bool wCount;
    bool rCount;

    public void init()
    {
        ChatCDCnf data = BaseConf<GameplayConfManager>.Instance.GetConfig<ChatCDCnf>();
        // The string holds three integers in channel order; with the default "0|0|0" every
        // cooldown ends on the first fixed step after a click.
        string[] strs = data.chat_cd.Split('|');
        gDefaultCD = int.Parse(strs[0]);
        wDefaultCD = int.Parse(strs[1]);
        rDefaultCD = int.Parse(strs[2]);

        gCurrCD = 0;
        wCurrCD = 0;
        rCurrCD = 0;
        gCount = false;
        wCount = false;
        rCount = false;


    }

    void FixedUpdate()
    {
        if (gCount)
        {
            gCurrCD += Time.fixedDeltaTime;
            // For example, a 5-second cooldown with a 0.02 fixed step clears after 250 steps.
            if(gCurrCD >= gDefaultCD)
            {
                gCurrCD = 0;
                gCount = false;
            }
        }
        if (wCount)
        {
            wCurrCD += Time.fixedDeltaTime;
            if (wCurrCD >= wDefaultCD)
            {
                wCurrCD = 0;
                wCount = false;
            }
        }
        if (rCount)
        {
            rCurrCD += Time.fixedDeltaTime;
            if (rCurrCD >= rDefaultCD)
            {
                rCurrCD = 0;
                rCount = false;
            }
        }
    }

    public bool ClickEmpireCD()
    {
        if (gCount)
        {
            this.getTip(1);
            return false;
        }
        gCount = true;
        gCurrCD = 0;
        return true;

    }

    public bool ClickWorldCD()
    {
        if (wCount)
        {
            this.getTip(2);
            return false;
        }
        wCount = true;
        wCurrCD = 0;
        return true;
    }


    public bool ClickRecruitCD()
    {
        if (rCount)
        {
            this.getTip(3);
            return false;
        }
        rCount = true;
        rCurrCD = 0;
        return true;
    }
    
    public bool EmpireCanSend()
    {
        return !gCount;
    }

    public bool WorldCanSend()
    {
        return !wCount;
    }

    public bool RecruitCanSend()
    {
        return !rCount;
    }


    private string getTip(int i)
    {
        string text = LangMappingKeys.GetString("Chat_CD");
        if (i == 1)
        {
            // The cast truncates, so 1.6 seconds left is shown as 1.
            text = string.Format(text, (int)(gDefaultCD - gCurrCD));
        }
        else if (i == 2)
        {
            text = string.Format(text, (int)(wDefaultCD - wCurrCD));
        }
        else if (i == 3)
        {
            text = string.Format(text, (int)(rDefaultCD - rCurrCD));
        }
        DalteRen.instance.popupTips.PushTip(text, Color.red,2f);
        return text;
    }



}

public class ChatCDCnf
{
    public string chat_cd = "0|0|0";
}
