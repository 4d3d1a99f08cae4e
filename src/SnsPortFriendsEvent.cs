/*
 * Wraps a JSON string: the constructor decodes it and keeps the friends entry, converted by
 * jsToString, for SnsFriends. encode and decode are empty overrides that skip the base class.
 */
using UnityEngine;
using System.Collections;

public class SnsPortFriendsEvent : NSSnsEvent
{
    const string KEY_FRIENDS = "friends";
    private string snsFriends;

    public SnsPortFriendsEvent()
    {
    }

    public SnsPortFriendsEvent(string jsStr)
    {
        Hashtable tmpht = NSSnsProxy.Instance.jsonDecode(jsStr) as Hashtable;

        snsFriends = NSSnsEvent.jsToString(tmpht[KEY_FRIENDS]);
    }


    public string SnsFriends
    {
        get
        {
            return snsFriends;
        }
    }
    
    public override void encode()
    {
    }

    public override void decode()
    {

    }

}
