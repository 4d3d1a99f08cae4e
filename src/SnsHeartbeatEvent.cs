///<summary>
/// 心跳选项的Sns事件
///<summary>
public sealed class SnsHeartbeatEvent : NSSnsEvent
{
    public SnsHeartbeatEvent()
    {
    }


    public override void encode()
    {
        base.encode();
        
        addJsonData("api_name", "api.postHeartBeat");
    }

    public override void decode()
    {
        base.decode();
    }

    public override void OnSent()
    {
        base.OnSent();
        // Clears the cached reply after each send, so the next RecvData read fetches the library's
        // current recvData instead of an old table.
        Reset();
    }
}
