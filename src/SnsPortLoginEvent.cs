/*
 * Wraps a JSON string: the constructor decodes it and keeps the uid entry, converted by
 * jsToString, for SnsUid. The parameterless constructor leaves SnsUid null; encode and decode only
 * call the base.
 */
using UnityEngine;
using System.Collections;

public class SnsPortLoginEvent : NSSnsEvent
{
    const string KEY_UID = "uid";

    private string snsUid;

    public SnsPortLoginEvent()
    {
    }


    public SnsPortLoginEvent(string jsStr)
    {
        Hashtable tmpht = NSSnsProxy.Instance.jsonDecode(jsStr) as Hashtable;

        snsUid = NSSnsEvent.jsToString(tmpht[KEY_UID]);  
    }


    public string SnsUid
    {
        get
        {
            return snsUid;
        }
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

}
