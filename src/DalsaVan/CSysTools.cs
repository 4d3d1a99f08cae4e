using System;
using UnityEngine;

namespace DalsaVan
{
    /// <summary>
    /// Commands typed into the feedback box instead of a message, for support: "#gdb on" and
    /// "#gdb off" switch the game's debug log, "#info" answers the version and the player's ids.
    /// </summary>
    public class CSysTools : Gof.Singleton<CSysTools>
    {
        private const string cPrefix = "#";

        private CSysTools() { }

        public bool IsCmd(string text)
        {
            return null != text && text.Trim().StartsWith(cPrefix);
        }

        public string CmdCall(string text)
        {
            string[] args = text.Trim().Substring(cPrefix.Length).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0)
            {
                return string.Empty;
            }
            switch (args[0].ToLower())
            {
                case "gdb":
                    if (args.Length > 1)
                    {
                        Gdb.IsDebug = args[1].ToLower() == "on";
                    }
                    return "gdb " + (Gdb.IsDebug ? "on" : "off");
                case "info":
                    PlayerData player = PlayerManager.instance.Player;
                    return "ver:" + PrefabAssets.Instance.version + "\nuid:" + player.GUID + "\ndevice:" + player.DT_ID + "\nserver:" + player.SERVER_ID;
                default:
                    return "unknown command: " + args[0];
            }
        }
    }
}
