/*
 * Queues a shield change carrying a timestamp and a uid, which is the local player's GUID when
 * isPlayer is true and the current opponent's otherwise.
 */
using UnityEngine;

public class ChangeShieldEvent : NSSnsEvent 
{        
    string api_name = "api.changeShield";    

    public ChangeShieldEvent() { }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public void setData(bool isPlayer, int timeStamp)
    {
        addJsonData("api_name", api_name);
        addJsonData("timestamp", timeStamp);

        if (isPlayer)
        {
            addJsonData("uid", PlayerManager.instance.Player.GUID);
        }
        else
        {
            addJsonData("uid", PlayerManager.instance.Opponent.GUID);
        }

    }

}
