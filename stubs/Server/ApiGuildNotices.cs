// Stand-in for the game's servers, part of the HTTP API (Api): what the guild's chats are told of its members' doings.
using System;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>Passes a guild notice (guild, op type: 10 joined, 20 a challenge donated, the member it is about, uid and name, and who did it) to the guild's players on the socket.</summary>
        public Action<string, int, string, string, string, string> GuildNotify;
    }
}
