/*
 * Reports a user status to the server under the endBattle api name, together with a uid and a
 * world-battle flag sent as 1 or 0.
 */
using UnityEngine;

public class ChangeStatusEvent : NSSnsEvent 
{            
    protected string api_name = "battle.endBattle";

    public ChangeStatusEvent() { }

    public override void encode() { base.encode(); }

    public override void decode() { base.decode(); }

    public void setData(UserStatus status, bool isPlayer, bool isWorldBattle)
    {
        addJsonData("api_name", api_name);

        // Only these four statuses are mapped to a lowercase string; any other UserStatus value
        // sends no status key at all.
        if (status == UserStatus.US_Online)
        {
            addJsonData("status", "online");
        }
        else if (status == UserStatus.US_Offline)
        {
            addJsonData("status", "offline");
        }
        else if (status == UserStatus.US_Shield)
        {
            addJsonData("status", "shield");
        }
        else if (status == UserStatus.US_OnAttack)
        {
            addJsonData("status", "onattack");
        }

        if (isPlayer)
        {
            addJsonData("uid", PlayerManager.instance.Player.GUID);
        }
        else
        {
            // When the opponent is the same object as the player, no uid key is added, so the
            // request carries only the status and the flag.
            if (PlayerManager.instance.Player != PlayerManager.instance.Opponent)
            {
                addJsonData("uid", PlayerManager.instance.Opponent.GUID);
            }
        }

        int isWBattle = isWorldBattle ? 1 : 0;       
        addJsonData("is_world_battle", isWBattle);
    }
}
