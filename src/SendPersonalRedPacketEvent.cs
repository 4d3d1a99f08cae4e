/*
 * Request event for sending red packets to one player. encode adds the api name, SetData writes
 * the description, the non-empty item list and the target uid, and Data parses the reply into the
 * union event's shared result type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SendPersonalRedPacketEvent : NSSnsEvent
{
    private string api_name = "redpack.sendPersonalPack";

    public SendPersonalRedPacketEvent()
    {
    }

    public override void encode()
    {
        base.encode();
        addJsonData("api_name", api_name);
    }

    public override void decode()
    {
        base.decode();
    }

    public SendUnionRedPacketEvent.RedPacketRecvData Data
    {
        get
        {
            var once = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<SendUnionRedPacketEvent.RedPacketRecvData>(RecvData);
            return once;
        }
    }

    /// <summary>
    /// Removes every item whose num is zero or below from the caller's own list, walking backwards
    /// so that removals do not shift unvisited indexes.
    /// </summary>
    public void SetData(SendUnionRedPacketEvent.RedPacketSendData data)
    {
        for (int i = data.items.Count - 1; i >= 0; i--)
        {
            var redPacket = data.items[i];
            if (redPacket.num <= 0)
            {
                data.items.Remove(redPacket);
            }
        }

        addJsonData("desc", data.desc);

        ArrayList items = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(data.items);
        addJsonData("items", items);
        addJsonData("target_uid", data.target_uid);
    }

    /// <summary>
    /// Code 0 maps to the success text; every other code maps to the same failure text.
    /// </summary>
    public string GetErrorString(int code)
    {
        if (code == 0)
        {
            return Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("RP_SendRedPacketSuccess");
        }

        return Conf.BaseConf<Conf.LangConfManager>.Instance.GetString("RP_SendRedPacketFail");
    }

}
