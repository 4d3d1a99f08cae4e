/*
 * A singleton component that loads and saves audio and language settings and keeps small
 * per-player records in PlayerPrefs. These records are the soldiers sent per message, the ids of
 * feedback reports already read, and the last-seen time stamps for chats, battle log, mail and
 * news. Per-player keys add the player's DT_ID to a fixed prefix, so PlayerManager's player must
 * exist before those methods run. Soldier counts and read reports are stored as newline-joined
 * PlayerPrefsX string arrays; settings and time stamps use plain PlayerPrefs values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SaveDataManager : MonoBehaviour
{
    /// <summary>
    /// Default volume when no volume was saved.
    /// </summary>
    public const float SOUND_VALUME_MAX = 0.8f;
    public enum SAVETIMESTAMP
    {
        TotalChat,
        GuildChat,
        WorldChat,
        BattleLog,
        Mail,
        News,
        RecruitChat,
    };

    private static SaveDataManager _instance = null;
    public static SaveDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        // Only the first instance is kept as the singleton; OnDestroy clears the reference.
        if ( null != _instance )
        {
            return;
        }
        _instance = this;
    }

    List<SendSoldierData> sendSoldierData = new List<SendSoldierData>();
    List<BattleLogData> battleLog = new List<BattleLogData>();
    List<BattleData> battleData = new List<BattleData>();

    public ConfigData configData = new ConfigData();

    // Use this for initialization
    void Start()
    {
        LoadConfigData();
    }

    //只是为了不要一开始就读档案
    //设定好游戏语言
    public void LoadConfigData()
    {
        // The language comes from LangConfManager.CurrentLanguage and is applied to localization
        // and the config manager before being copied into configData; the language key written by
        // SaveConfigData is not read here.
        int cl = Conf.LangConfManager.CurrentLanguage;
        COCLocalization.L.SetLanguage( ConfigData.LanguageName[cl], false );
        Conf.LangConfManager.SetLanguage( (ConfigData.Language)( cl ), false );
        configData.language = (ConfigData.Language)( cl );

        // Each volume falls back to SOUND_VALUME_MAX when never saved.
        if ( PlayerPrefs.HasKey( "seVolume" ) )
        {
            configData.seVolume = PlayerPrefs.GetFloat( "seVolume" );
        }
        else
        {
            configData.seVolume = SOUND_VALUME_MAX;
        }

        if ( PlayerPrefs.HasKey( "musicVolume" ) )
        {
            configData.musicVolume = PlayerPrefs.GetFloat( "musicVolume" );
        }
        else
        {
            configData.musicVolume = SOUND_VALUME_MAX;
        }
    }

    public void SaveConfigData()
    {
        // Writes the current configData values to PlayerPrefs.
        PlayerPrefs.SetInt( "language", (int)( configData.language ) );
        PlayerPrefs.SetFloat( "seVolume", configData.seVolume );
        PlayerPrefs.SetFloat( "musicVolume", configData.musicVolume );
    }
    
    //记录新手教程的进度
    public void SaveTutorialData(int i)
    {
        // Tutorial progress is kept on the player object, not in PlayerPrefs.
        PlayerManager.instance.Player.SetTutorial( i );
    }

    //record send message soldiers
    public void SaveSendSoldierDataTemp(string msgID)
    {
        // The method loads the whole stored list, then raises the count for msgID or appends msgID
        // with count 1, then rewrites every entry as id;count. For example, stored {"m1;2"} with
        // msgID m1 becomes {"m1;3"}, and with msgID m2 becomes {"m1;2","m2;1"}.
        List<SendSoldierData> data = instance.LoadSendSoldierDataTemp();
        bool isDuplicate = false;
        foreach(SendSoldierData d in data)
        {
            if(string.Equals(msgID,d.messageID))
            {
                isDuplicate = true;
                d.sendNum++;
                break;
            }
        }
        if(!isDuplicate)
        {
            SendSoldierData newData = new SendSoldierData();
            newData.messageID = msgID;
            newData.sendNum = 1;//1 Body
            data.Add(newData);
        }
        
        string[] s = new string[data.Count];
        
        for(int i=0;i<data.Count;i++)
        {
            s[i] = data[i].messageID + ";" + data[i].sendNum;
        }
        // The list holds at least one entry here, so the write always happens.
        if(s.Length>0)
            PlayerPrefsX.SetStringArray("SendData"+ PlayerManager.instance.Player.DT_ID,s);
    }

    //返回注入部队消息的【信息ID:注入数量】
    public List<SendSoldierData> LoadSendSoldierDataTemp()
    {
        List<SendSoldierData> btData = new List<SendSoldierData>();
        string[] s = PlayerPrefsX.GetStringArray("SendData" + PlayerManager.instance.Player.DT_ID);
        for (int i = 0; i < s.Length; i++)
        {
            SendSoldierData newData = new SendSoldierData();
            // Splits each entry at ; into id and count; an entry without ; throws
            // IndexOutOfRangeException and a non-numeric count throws FormatException.
            string[] temp = s[i].Split(';');
            newData.messageID = temp[0];
            newData.sendNum = Convert.ToInt32(temp[1]);
            btData.Add(newData);
        }
        return btData;
    }
    public int GetSendSoldierNumber(string msgID)
    {
        // Returns 0 when the message has no stored count; each call rereads and parses the whole
        // stored list.
        int num = 0;
        List<SendSoldierData> data = instance.LoadSendSoldierDataTemp();
        foreach (SendSoldierData d in data)
        {
            if (string.Equals(d.messageID, msgID))
            {
                num = d.sendNum;
                break;
            }
        }
        return num;
    }

    //record read reports
    public int SaveReadReportData()
    {
        // Saves the ids of reports that are both handled and read and returns how many; with none,
        // nothing is written and earlier saved ids stay.
        int count = 0;
        List<string> data = new List<string>();
        for( int i = 0; i<PlayerManager.instance.feedbackDataList.Count; i++ )
        {
            FeedbackData fd = PlayerManager.instance.feedbackDataList[i];
            if(fd.isDealed && fd.isRead)
            {
                data.Add( fd.id );
                count++;
            }
        }

        string[] d = new string[data.Count];
        for (int i = 0; i < data.Count; i++)
        {
            d[i] = data[i];
        }
        if(d.Length>0)
            PlayerPrefsX.SetStringArray("ReportData"+ PlayerManager.instance.Player.DT_ID,d);
        return count;
    }
    public void LoadReadReportData()
    {
        List<string> data = new List<string>();

        string[] stringData = PlayerPrefsX.GetStringArray("ReportData" + PlayerManager.instance.Player.DT_ID);
        foreach(string s in stringData)
            data.Add(s);

        // A report is marked read only if its id was saved and it is handled; other reports keep
        // their isRead flag.
        for(int i=0;i<PlayerManager.instance.feedbackDataList.Count;i++)
        {
            FeedbackData fd = PlayerManager.instance.feedbackDataList[i];
            for (int j = 0; j < data.Count; j++)
            {
                if (data[j] == fd.id && fd.isDealed)
                {
                    fd.isRead = true;
                    break;
                }

            }
        }
    }

    //save time stamp
    public void SaveTimeStamp(SAVETIMESTAMP type, int time)
    {
        // Each type has its own key prefix plus DT_ID, so every player and channel keeps a
        // separate stamp.
        if(type == SAVETIMESTAMP.TotalChat)
            PlayerPrefs.SetInt("TotalChatTimeStamp" + PlayerManager.instance.Player.DT_ID, time);
        else if(type == SAVETIMESTAMP.GuildChat)
            PlayerPrefs.SetInt("GuildChatTimeStamp" + PlayerManager.instance.Player.DT_ID, time);
        else if (type == SAVETIMESTAMP.WorldChat)
            PlayerPrefs.SetInt("WorldChatTimeStamp" + PlayerManager.instance.Player.DT_ID, time);
        else if (type == SAVETIMESTAMP.RecruitChat)
            PlayerPrefs.SetInt("RecruitChatTimeStamp" + PlayerManager.instance.Player.DT_ID, time);
        else if (type == SAVETIMESTAMP.BattleLog)
            PlayerPrefs.SetInt("BattleLogTimeStamp"+ PlayerManager.instance.Player.DT_ID, time);
        else if (type == SAVETIMESTAMP.Mail)
            PlayerPrefs.SetInt("MailTimeStamp"+ PlayerManager.instance.Player.DT_ID, time);
        else if (type == SAVETIMESTAMP.News)
            PlayerPrefs.SetInt("NewsTimeStamp"+ PlayerManager.instance.Player.DT_ID, time);
    }

    public int LoadTimeStamp(SAVETIMESTAMP type)
    {
        // Returns 0 when no stamp was saved for this player and type.
        int time = 0;
        if (type == SAVETIMESTAMP.TotalChat)
        {
            if( PlayerPrefs.HasKey("TotalChatTimeStamp" + PlayerManager.instance.Player.DT_ID) )
                time = PlayerPrefs.GetInt("TotalChatTimeStamp" + PlayerManager.instance.Player.DT_ID);
        }
        else if (type == SAVETIMESTAMP.GuildChat)
        {
            if (PlayerPrefs.HasKey("GuildChatTimeStamp" + PlayerManager.instance.Player.DT_ID))
                time = PlayerPrefs.GetInt("GuildChatTimeStamp" + PlayerManager.instance.Player.DT_ID);
        }
        else if (type == SAVETIMESTAMP.WorldChat)
        {
            if (PlayerPrefs.HasKey("WorldChatTimeStamp" + PlayerManager.instance.Player.DT_ID))
                time = PlayerPrefs.GetInt("WorldChatTimeStamp" + PlayerManager.instance.Player.DT_ID);
        }
        else if (type == SAVETIMESTAMP.RecruitChat)
        {
            // This branch passes time as the default to GetInt; since the key was checked first,
            // the result matches the other branches.
            if (PlayerPrefs.HasKey("RecruitChatTimeStamp" + PlayerManager.instance.Player.DT_ID))
                time = PlayerPrefs.GetInt("RecruitChatTimeStamp" + PlayerManager.instance.Player.DT_ID, time);
        }
        else if (type == SAVETIMESTAMP.BattleLog)
        {
            if(PlayerPrefs.HasKey("BattleLogTimeStamp" + PlayerManager.instance.Player.DT_ID))
                time = PlayerPrefs.GetInt("BattleLogTimeStamp" + PlayerManager.instance.Player.DT_ID);
        }
        else if (type == SAVETIMESTAMP.Mail)
        {
            if (PlayerPrefs.HasKey("MailTimeStamp" + PlayerManager.instance.Player.DT_ID))
                time = PlayerPrefs.GetInt("MailTimeStamp" + PlayerManager.instance.Player.DT_ID);
        }
        else if (type == SAVETIMESTAMP.News)
        {
            if (PlayerPrefs.HasKey("NewsTimeStamp" + PlayerManager.instance.Player.DT_ID))
                time = PlayerPrefs.GetInt("NewsTimeStamp" + PlayerManager.instance.Player.DT_ID);
        }
        return time;
   }

    void OnDestroy()
    {
        // Clears the singleton so instance returns null after the singleton component is destroyed.
        if ( _instance == this )
        {
            _instance = null;
        }
    }
}
