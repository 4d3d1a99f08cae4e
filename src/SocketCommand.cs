/*
 * Passes a socket event, which arrives as an int key paired with a ByteBuffer in the message body,
 * to the script function Network.OnSocket.
 */
using UnityEngine;
using LuaFramework;
using System.Collections.Generic;

public class SocketCommand : ControllerCommand {
    public SocketCommand() {
    }

    // Execute
    public override void Execute(IMessage message) {
        object body = message.Body;
        if (body == null) return;
        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)body;
        Util.CallMethod("Network", "OnSocket", buffer.Key, buffer.Value);
    }
}
