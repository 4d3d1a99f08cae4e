/*
 * Defines unit types that, after base initialization, set their attack component to melee (Fight)
 * or ranged (Shoot) at the animation's attack point. Centaur also sets mThroughWall. Dragon
 * applies one shared level material to its main and extra renderers and frees it after it is
 * destroyed. Tauren revives once: its first lethal check plays a fall, waits, then shrinks it and
 * brings it back with 30% of its combined HP as the new maximum. A later death sends the normal
 * destroy message unless it is still reviving or in record mode.
 */
using UnityEngine;
using System.Collections;


public class Centaur : Army 
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        mThroughWall = true;
    }
}

public class Dragon : AirForce
{
    /// <summary>
    /// Extra renderers that receive the same level material as meshRender; may be null.
    /// </summary>
    public System.Collections.Generic.List<MeshRenderer> extraRenderers;

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
    }

    public override void StateDestory(int senderID)
    {
        base.StateDestory(senderID);

        // Releases the material that UpdateLevelMaterial fetched with the same objectID and
        // mLevel.
        WoeArmyMaterialsUtil.Instance.FreeAvatarMaterial(objectID, mLevel);
    }

    public override void UpdateLevelMaterial()
    {
        Material newMat = WoeArmyMaterialsUtil.Instance.GetAvatarMaterial(objectID, mLevel);
        if (null != meshRender)
        {
            // sharedMaterial replaces the material on the asset instead of creating a per-renderer
            // copy.
            meshRender.sharedMaterial = newMat;
        }

        if (null != extraRenderers)
        {
            foreach (var mr in extraRenderers)
            {
                mr.sharedMaterial = newMat;
            }
        }
    }
}

public class Footman : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
    }
}

public class Griffin : AirForce
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
    }
}

public class Imperial : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Shoot, mAnim.AttackPoint);
    }
}

public class Knight : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
    }
}

public class Tauren : Army
{
    public Transform mScaleRoot = null;
    /// <summary>
    /// Allows only one revival per Init; Init resets it so a reused unit can revive again.
    /// </summary>
    private bool hasReborned = false;

    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
        hasReborned = false;
    }

    void Reborn()
    {
        // Enters the destroy state before mIsReborning is set, so hits that land while reviving
        // reach CheakDeath without sending destroy.
        mCurState = WOEStateID.STATE_Destroy;
        DoDestroy(false);
        mIsReborning = true;
        mAnim.ActionChange(AnimationType.Fall, false);
        // The coroutine is started by name, so the string must match the method name exactly.
        StartCoroutine("StartReborn");
    }

    private IEnumerator StartReborn()
    {
        yield return new WaitForSeconds(2.0f);
        mAnim.ActionChange(AnimationType.ClimbUp, false);
        mScaleRoot.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        EffectManager.instance.RebornEffect(transform.position);
        yield return new WaitForSeconds(1.0f);
        mIsReborning = false;
        gameObject.SetActive(true);
        // Example: mTotalHP 1000 and mExtraHp 200 give 360, which becomes both current and max HP;
        // the bar then shows 360 of 560.
        int rebornHp = (int)((mTotalHP + mExtraHp) * 0.3f);
        mCurHP = rebornHp;
        mTotalHP = rebornHp;
        if (null != mHealthBar)
        {
            mHealthBar.UpdateHP(mCurHP, mTotalHP + mExtraHp);
        }
        mAnim.ActionChange(AnimationType.Idle, false);
        mCurState = WOEStateID.STATE_Seek;
        // Announces the unit as entering again, with itself as both sender and receiver.
        MessageRouter.instance.SendMessage(WOEMessageID.MSG_RESERVED_Enter, uID, uID, 0f);

        (WOECamera.instance.activeSceneManager as HighLimitSceneManger).UpdateAI();
    }

    protected override void CheakDeath(AttackMsg msg)
    {
        if (mCurHP <= 0)
        {
            if (!hasReborned)
            {
                hasReborned = true;
                Reborn();
            }
            else if (!mIsReborning)
            {
                // In record mode the second death sends no destroy message.
                if (InRecordEventMode)
                {
                    return;
                }
                MessageRouter.instance.SendSetStateMessage(WOEStateID.STATE_Destroy, msg.receiver, msg.sender, 0f);
            }
        }
    }
}

public class Thief : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
    }
}

public class Titan : Army
{
    public override void Init(ObjectData data)
    {
        base.Init(data);
        mAttackComponent.Init(this, AttackComponent.AttackType.Fight, mAnim.AttackPoint);
    }
}
