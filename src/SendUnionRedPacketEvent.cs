/*
 * Request event for sending red packets to the union. It shares the filtering in SetData with the
 * personal event but sends brack_num instead of a target uid. It also defines the data classes
 * used by both events and the settings dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SendUnionRedPacketEvent : NSSnsEvent
{
	private string api_name = "redpack.sendUnionPack";

    public SendUnionRedPacketEvent()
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

    public RedPacketRecvData Data
    {
        get
        {
			var once = SgJson.JsonDataReflector.Instance.getCustomObjectFromJsonData<RedPacketRecvData>(RecvData);
            return once;
        }
    }

    /// <summary>
    /// Needs data.people to be set. Items with nums 2, 0 and 1 leave the list as 2 and 1 before it
    /// is serialised, and this change is made on the caller's list.
    /// </summary>
    public void SetData(RedPacketSendData data)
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
        addJsonData("brack_num", data.people.brack_num);

		ArrayList items = SgJson.JsonDataReflector.Instance.getArrayFromGenericObject(data.items);
        addJsonData("items", items);
    }

    /// <summary>
    /// One selectable packet type: num is the chosen count and stack is the upper limit the
    /// dialog's stepper allows.
    /// </summary>
    public class SRedPacketData
    {
        public string guid = string.Empty;
        public int num;
        public int stack;

        public Inv.Item Item { get; set; }
    }

    /// <summary>
    /// brack_num is the chosen value sent to the server; brack_total only bounds the stepper in the
    /// dialog.
    /// </summary>
    public class SPeopleData
    {
        public int brack_num;
        public int brack_total;
    }

    public class RedPacketSendData
    {
        public string desc = string.Empty;
        public string target_uid = string.Empty;
        public List<SRedPacketData> items;
        public SPeopleData people;
    }

    public class RedPacketRecvData
    {
        public int code;
        public List<Inv.Item> items;
    }

}
