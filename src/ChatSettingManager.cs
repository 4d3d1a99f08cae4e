/*
 * Holds the chat restriction times for world and union chat, looked up under four fixed module
 * keys. SetSettings stores the list and copies the time of each entry whose module is one of those
 * keys into a dictionary that starts every key at -1. Entries with other modules are ignored, and
 * a later duplicate overwrites an earlier one. The four properties read that dictionary and return
 * -1 until settings arrive or when no entry supplied their key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatSettingManager
{
    private const string world_chat_donttalk = "world_chat_donttalk";
    private const string world_chat_dontsee = "world_chat_dontsee";
    private const string union_donttalk = "union_donttalk";
    private const string union_dontsee = "union_dontsee";
    private List<ChatData> mSettings;
    private ChatSettingManager()
    {

    }
    private static ChatSettingManager sInstance = null;
    public static ChatSettingManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                // Created on first access through the private constructor.
                sInstance = new ChatSettingManager();
            }
            return sInstance;
        }
    }

    private Dictionary<string, int> mCachedSettings;
    public void SetSettings(List<ChatData> sts)
    {
        // The list is kept, but lookups read only the dictionary.
        mSettings = sts;
        FillDict(sts);
    }
    public int FreeWorldSeeTime
    {
        get
        {
            int time = GetChatTypeTime(world_chat_dontsee);
            return time;
        }
    }

    public int FreeWorldTalkTime
    {
        get
        {
            int time = GetChatTypeTime(world_chat_donttalk);
            return time;
        }
    }

    public int FreeUnionSeeTime
    {
        get
        {
            int time = GetChatTypeTime(union_dontsee);
            return time;
        }
    }

    public int FreeUnionTalkTime
    {
        get
        {
            int time = GetChatTypeTime(union_donttalk);
            return time;
        }
    }

    private int GetChatTypeTime(string key)
    {
        int time = -1;
        if (mCachedSettings != null)
        {

            if (mCachedSettings.ContainsKey(key))
            {
                time = mCachedSettings[key];
            }
        }
        return time;
    }

    void InitDict()
    {
        if (mCachedSettings != null)
        {
            return;
        }
        // The dictionary is built once, so later SetSettings calls overwrite values but never
        // reset keys missing from the new list back to -1.
        mCachedSettings = new Dictionary<string, int>();
        string[] keys = new string[] { world_chat_donttalk, world_chat_dontsee, union_donttalk, union_dontsee };
        for (int i = 0; i < keys.Length; i++)
        {
            mCachedSettings.Add(keys[i], -1);
        }
    }
    void FillDict(List<ChatData> sts)
    {
        InitDict();
        for (int i = 0; i < sts.Count; i++)
        {
            // Example: an entry with module "union_dontsee" and time 30 makes FreeUnionSeeTime
            // return 30.
            if (mCachedSettings.ContainsKey(sts[i].module))
            {
                mCachedSettings[sts[i].module] = sts[i].time;
            }
        }
    }



}
