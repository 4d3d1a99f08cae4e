/*
 * Event carrying a string type. The names cover a click on a list item and the four change
 * requests that MenuAvatarPanel listens for.
 */
using UnityEngine;

public class PlayerAvatarEvent : NewBaseEvent {

    public PlayerAvatarEvent(string type)
        : base(type) { }

    public static string Click              = "Click";              // 点击
    public static string ChangeAvatar       = "ChangeAvatar";       // 修改头像
    public static string ChangeFrame        = "ChangeFrame";        // 修改头像框
    public static string ChangeTitle        = "ChangeTitle";        // 修改头衔
    public static string ChangeName         = "ChangeName";         // 修改昵称
}
