/*
 * Pairs a login account record with its character record.
 */
using cn.sharesdk.unity3d;
using UnityEngine;

public class UserData
{
    public LoginAccountData accountData;

    public LoginCharacterData charData;
}
