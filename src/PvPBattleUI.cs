/*
 * Button handlers that forward start and end clicks to the active PVPSceneManager.
 */
using UnityEngine;

public class PvPBattleUI : MonoBehaviour
{
    public void OnClickStart()
    {
        (WOECamera.instance.activeSceneManager as PVPSceneManager).StartBattle();
    }

    public void OnClickEnd()
    {
        (WOECamera.instance.activeSceneManager as PVPSceneManager).EndBattle();
    }
}
