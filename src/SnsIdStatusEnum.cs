/// <summary>
/// How a social account stands against this device's account, as the Game Center login reports it.
/// </summary>
public enum SnsIdStatusEnum
{
    NotChecked = 0,

    /// <summary>
    /// Neither the social account nor the device is bound.
    /// </summary>
    NotFound,

    /// <summary>
    /// The social account is bound to another account.
    /// </summary>
    BindSns,

    /// <summary>
    /// The social account is bound to another account that is bound to a device.
    /// </summary>
    BindSnsAdv,

    /// <summary>
    /// The device's account is bound to another social account.
    /// </summary>
    BindDevice,

    /// <summary>
    /// The social account is already bound to this account.
    /// </summary>
    BindSnsSame,
}
