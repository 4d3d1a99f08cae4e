/*
 * Hero type whose skill is a SupportCall. After the Hero setup it makes attacks melee at the
 * animation's attack point and, outside tutorial mode, shows a name label with the owner's
 * nickname. Only enemy mercenaries use the call, and they do so from StateAttack.
 */
using UnityEngine;

[RequireComponent(typeof(SupportCall))]
public class Mercenary : Hero
{
    SupportCall mSupportCall = null;
    HeroName mHeroName;

    public Mercenary() { }

    public override void Init(ObjectData data)
    {
        base.Init(data);

        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        mSupportCall = mSkill as SupportCall;

        //显示英雄姓名
        if (!TutRoot.sTutorialMode) {
            if (mHeroName == null)
            {
                mHeroName = gameObject.AddComponent<HeroName>();
            }

            PlayerData pd = null;

            SceneManager sm = WOECamera.instance.activeSceneManager;
            if (mFriend)
            {
                // Replay and friend scenes swap sides, so there the label names the opponent for a
                // friendly hero; elsewhere it names the player.
                pd = ((sm is ReplaySceneManager) || (sm is FriendSceneManager)) ? PlayerManager.instance.Opponent : PlayerManager.instance.Player;
            }
            else
            {
                pd = ((sm is ReplaySceneManager) || (sm is FriendSceneManager)) ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
            }

            mHeroName.Init(mUIYOffset, pd.GetNickName());
        }
    }

    public override void StateAttack()
    {
        base.StateAttack();
        
        if (friend == false)
        {
            // When the call is available, an enemy mercenary calls an army at once and also sets
            // the skill pending for its next move or finished attack.
            if (mSupportCall.Availbale)
            {
                useSkill = true;
                mSupportCall.CallRandomArmy();
            }
            
            BattleSceneManager bsm = WOECamera.instance.activeSceneManager as BattleSceneManager;
            // Inside a hero dungeon the call is marked unavailable after each enemy attack, so
            // later attacks there skip it while it stays unavailable.
            if (null != bsm && bsm.InHeroDungeon)
            {
                mSupportCall.SetAvailable(false);
            }
        }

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
        // In record event mode destruction is ignored entirely, and the name label stays.
        if (InRecordEventMode)
            return;

        base.StateDestory(senderID);

        if (mHeroName != null)
        {
            mHeroName.Clear();
        }
    }

    public override void StateReplayDestroy(WOEMessage msg)
    {
        base.StateReplayDestroy(msg);

        if (mHeroName != null)
        {
            mHeroName.Clear();
        }
    }
}
