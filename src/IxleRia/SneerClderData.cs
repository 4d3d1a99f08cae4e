/*
 * Pairs an owner avatar and an opponent avatar, both created up front, with a script table and a
 * list of items.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace IxleRia
{
    public class SneerClderData
    {
        public AvatarData Owner = new AvatarData();
        public AvatarData Opponent = new AvatarData();
        public LuaTable items;
        public List<Inv.Item> data;
    }
}
