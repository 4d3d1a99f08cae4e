/*
 * Melee hero with a Whirlwind_02 skill that plays a hit effect on every attack state and, outside
 * tutorial mode, shows a HeroName label with its owner's nickname. Clear, StateDestory and replay
 * destruction clear that label.
 */
using UnityEngine;
using Conf;

[RequireComponent(typeof(Whirlwind_02))]
public class Guanyu : Hero
{
    private Whirlwind_02 mHeroSkill;
    private HeroName mHeroName;

    public Guanyu() : base()
    {

    }

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        mHeroSkill = mSkill as Whirlwind_02;

        if (!TutRoot.sTutorialMode)
        {
            // The null check keeps a repeated Init from adding a second HeroName component.
            if (null == mHeroName)
            {
                mHeroName = gameObject.AddComponent<HeroName>();
            }
            PlayerData playerData = null;
            SceneManager scene = WOECamera.instance.activeSceneManager;
            // Friendly units normally belong to the Player and enemies to the Opponent; in replay
            // or friend scenes the sides are swapped, so the lookup is reversed.
            if (mFriend)
            {
                playerData = (scene is ReplaySceneManager || scene is FriendSceneManager) ? PlayerManager.instance.Opponent : PlayerManager.instance.Player;
            }
            else
            {
                playerData = (scene is ReplaySceneManager || scene is FriendSceneManager) ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
            }
            mHeroName.Init(mUIYOffset, playerData.GetNickName());
        }

    }

    public override void StateAttack()
    {
        base.StateAttack();
        EffectManager.instance.HeroHitEffect(transform.position, objectID);
    }

    public override void Clear()
    {
        base.Clear();
        if (mHeroName != null)
        {
            mHeroName.Clear();
        }
    }

    public override void StateDestory(int senderID)
    {
		// In record event mode the label stays in place along with everything else.
		if (InRecordEventMode) {
			return;
		}
        base.StateDestory(senderID);
        if (mHeroName != null)
        {
            mHeroName.Clear();
        }
    }

	public override void StateReplayDestroy(WOEMessage msg) {
		base.StateReplayDestroy(msg);
        if (mHeroName != null)
        {
            mHeroName.Clear();
        }
	}
}
