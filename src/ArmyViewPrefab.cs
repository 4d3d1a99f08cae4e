/*
 * Shows an army's avatar: init looks up the avatar config for the ID, uses its name plus "F" as
 * the sprite, and sizes the sprite to its pixels.
 */
using UnityEngine;

public class ArmyViewPrefab : MonoBehaviour {
    public UISprite ArmyAvatar;

    public void init(WOEObjectID id)
    {
        Conf.AvatarConf avatarConf = Conf.BaseConf<Conf.AvatarConfManager>.Instance.GetConf(id);
        ArmyAvatar.spriteName = avatarConf.name + "F";
        ArmyAvatar.MakePixelPerfect();
    }

	public void Clear () {
        ArmyAvatar = null;
	}
}
