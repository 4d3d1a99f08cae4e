/*
 * Hero type whose skill is Summon_01. After the Hero setup it makes attacks melee at the
 * animation's attack point and, outside tutorial mode, shows a name label with the owner's
 * nickname. A friendly Liubei starts with its skill pending, an enemy one sets it pending on every
 * attack, and its skill state also calls CallRandomArmy.
 */
using Conf;
using UnityEngine;

[RequireComponent(typeof(Summon_01))]
public class Liubei : Hero
{
    Summon_01 mHeroSkill;
    HeroName mHeroName;

    public Liubei() { }

    public override void Init(ObjectData data)
    {
        base.Init(data);

        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);

        mHeroSkill = mSkill as Summon_01;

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
                // Replay and friend scenes swap sides, so there a friendly hero shows the
                // opponent's name; elsewhere it shows the player's.
                pd = ((sm is ReplaySceneManager) || (sm is FriendSceneManager)) ? PlayerManager.instance.Opponent : PlayerManager.instance.Player;
            }
            else
            {
                pd = ((sm is ReplaySceneManager) || (sm is FriendSceneManager)) ? PlayerManager.instance.Player : PlayerManager.instance.Opponent;
            }

            mHeroName.Init(mUIYOffset, pd.GetNickName());
        }

        if (friend == true)
        {
            useSkill = true;
        }
    }

    public override void StateAttack()
    {
        base.StateAttack();
        if (friend == false)
        {
            useSkill = true;
        }

        EffectManager.instance.HeroHitEffect(transform.position, objectID);
    }

    public override void StateSkill()
    {
        base.StateSkill();
        mHeroSkill.CallRandomArmy();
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
