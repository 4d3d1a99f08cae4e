/*
 * Plain record of a player's uid, nickname, icon and frame; each starts as an empty string, never
 * null.
 */
using UnityEngine;
using LuaInterface;

namespace IxleRia
{
    public class AvatarData
    {
        public string uid = string.Empty;
        public string nickName = string.Empty;
        public string icon = string.Empty;
        public string frame = string.Empty;
    }
}
