// Stand-in for the game's servers, part of the HTTP API (Api): the e-mail account address (email_url) and the e-mail login's move of the device.
using System;
using System.Collections.Specialized;
using System.Text.Json.Nodes;

namespace Server
{
    public sealed partial class Api
    {
        /// <summary>
        /// The e-mail account address (POST email, password: the md5 of the e-mail and the password, device_id): code 0 and the uid of the
        /// e-mail's player where the password is the one kept; an e-mail not kept yet becomes the device's player's with that password; a
        /// wrong password is refused (code 1, its error_desc).
        /// </summary>
        public JsonObject Email(NameValueCollection form)
        {
            lock (mPlayers.Lock)
            {
                string email = form["email"] ?? string.Empty;
                JsonObject owner = mPlayers.All.Find(o => Str(o["email"]) == email);
                if (owner == null)
                {
                    owner = mPlayers.ByDevice(form["device_id"] ?? string.Empty, mServerId);
                    owner["email"] = email;
                    owner["email_password"] = form["password"];
                    mPlayers.Save(owner);
                }
                bool ok = Str(owner["email_password"]) == form["password"];
                Console.WriteLine("email " + (ok ? 0 : 1));
                return new JsonObject { ["code"] = ok ? 0 : 1, ["uid"] = ok ? (string)owner["uid"] : string.Empty, ["error_desc"] = ok ? string.Empty : "Wrong password" };
            }
        }
    }
}
