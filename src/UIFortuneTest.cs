/*
 * Debug overlay: an OnGUI button builds a test item with a fixed code and a stack of 10, then
 * opens the slot on the UIFortune instance published in its Awake.
 */
using UnityEngine;

public class UIFortuneTest : MonoBehaviour
{

    void OnGUI()
    {
        Inv.Item item = null;

        if (GUILayout.Button("OpenSlot", GUILayout.Height(40)))
        {
            item = new Inv.Item();
            item.item_code = "4020001";
            item.stack = 10;
            UIFortune.sInstance.OpenSlot(item);
        }
    }

    void openURL()
    {
        Application.OpenURL("http://file.liqucn.com/upload/2011/diannaoduan/APKSetup_liqucn.com.exe");
    }
}
