/*
 * Defines a small state layer for heroes on top of the engine's own state machine. IHeroState
 * holds the owning Hero and the Enter/Update/Exit contract, and IdleHeroState makes a hero wander
 * near its birth position until an enemy comes near. Hero.SetNewState calls Exit on the old state
 * and Enter on the new one, and Hero.FixedUpdate calls Update each physics step. Inside
 * IdleHeroState, mState chooses between standing still and walking, and NextAction switches
 * between them at random. mInMoving tells UpdateMoving whether it must choose a new destination.
 */
using System;
using UnityEngine;

namespace Gof
{
    public abstract class IHeroState
    {
        /// <summary>
        /// Owner passed to the constructor; every subclass reads and drives the hero through it.
        /// </summary>
        public Hero mHero;
        public abstract void Enter();
        public abstract void Update();
        public abstract void Exit();

        /// <summary>
        /// 保留此函数供子类使用。
        /// </summary>
        /// <param name="action">需要执行的逻辑</param>
        public abstract void HandleEvent(int action);

        public IHeroState(Hero h)
        {
            mHero = h;
        }
    }

}
namespace DalsaVan
{
    public class IdleHeroState : Gof.IHeroState
    {
        private enum IdleSk
        {
            None,
            Standanby,
            Move
        }

        /// <summary>
        /// False means UpdateMoving must pick a fresh destination on its next call; true means the
        /// hero is walking toward mDesPos.
        /// </summary>
        private bool mInMoving = false;

        private float mIdleElapseTime = 0f;

        private AnimationEvents mAnimEvt;
        private IdleSk mState; 
        /// <summary>
        /// Copied from the hero once in the constructor, and Hero reuses this state object, so
        /// later changes to the hero's birth position do not reach it.
        /// </summary>
        private Vector3 mBirthPos = Vector3.zero;
        private Vector3 mStartPos = Vector3.zero;
        private Vector3 mDesPos = Vector3.zero;
        private Vector3 mMoveDir = Vector3.zero;

        public IdleHeroState(Hero h) : base(h)
        {
            mBirthPos = h.BirthPos;
        }

        public override void HandleEvent(int action)
        {
        }

        public override void Enter()
        {
            mInMoving = false;
            // Removes the hero's WOEStateMachine component so the engine's own state logic does
            // not run alongside this patrol.
            mHero.ClearOldState();

            if (null == mAnimEvt)
            {
                mAnimEvt = mHero.anim.GetComponentInChildren<AnimationEvents>();
            }

            if (null != mAnimEvt)
            {
                /// 让英雄从待机变为攻击
                mAnimEvt.ShowWeapon();
            }

            BattleSceneManager battleSceneManager = WOECamera.instance.activeSceneManager as BattleSceneManager;
            if (null != battleSceneManager)
            {
                battleSceneManager.UpdateSupportIdle();
            }

            // Starting in Move with mInMoving false makes the first Update choose a destination.
            mState = IdleSk.Move;
        }

        public override void Update()
        {
            // Checked before anything else on every step; a hit hands control to the battle state,
            // which first calls Exit on this one.
            bool s = mHero.FindSurroundTarget();
            if (s)
            {
                mHero.SetNewState(Hero.NewStateSk.Battle);
                return;
            }

            switch (mState)
            {
                case IdleSk.None:
                    break;
                case IdleSk.Standanby:
                    UpdateIdle();
                    break;
                case IdleSk.Move:
                    UpdateMoving();
                    break;
                default:
                    break;
            }
        }

        #region Tool function
        private void SetState(IdleSk sk)
        {
            mState = sk;
            if (sk == IdleSk.Standanby)
            {
                mIdleElapseTime = 0;
                mHero.anim.ActionChange(AnimationType.Idle);
            }
            else if (sk == IdleSk.Move)
            {
                mInMoving = false;
            }
        }

        private void UpdateMoving()
        {
            if (mInMoving == false)
            {
                mHero.ClearOldState();

                mInMoving = true;
                mStartPos = mHero.transform.position;

                // With the default PatrolRange of 6, hp is 3, so the target lies in a 6 by 6
                // square centred on the birth position. For example, birth (10, 0, 4) gives x in
                // 7..13 and z in 1..7. The target's y is always 0.
                float hp = mHero.PatrolRange / 2;
                float x = mBirthPos.x + UnityEngine.Random.Range(-hp, hp);
                float z = mBirthPos.z + UnityEngine.Random.Range(-hp, hp);

                mDesPos = new Vector3(x, 0, z);
                mMoveDir = UnityEngine.Vector3.Normalize(mDesPos - mStartPos);

                mHero.anim.ActionChange(AnimationType.Walk);
                mHero.anim.DirectChange(mMoveDir);
            }
            else
            {
                Vector3 speedStep = mHero.MoveSpeed * Time.deltaTime * mMoveDir;

                mHero.transform.position += speedStep;
                // The hero has arrived when the remaining distance is shorter than one step,
                // compared as squares to avoid a square root. For example, speed 2 with a 0.02 s
                // step gives a step of 0.04, so the hero stops within 0.04 of the target.
                if ((mDesPos - mHero.transform.position).sqrMagnitude < speedStep.sqrMagnitude)
                {
                    mInMoving = false;
                    NextAction();
                }
            }
        }

        private void UpdateIdle()
        {
            mIdleElapseTime += Time.deltaTime;
            // Time.deltaTime read during FixedUpdate is the fixed step, so this waits just over
            // one second of game time.
            if (mIdleElapseTime > 1.00f)
            {
                mIdleElapseTime = 0;
                NextAction();
            }
        }

        private void NextAction()
        {
            // The integer Random.Range excludes its upper bound, so r is 0 or 1. After the
            // increment it is 1 (Standanby) or 2 (Move), each with even odds, so None is never
            // chosen.
            int r = UnityEngine.Random.Range(0, 2);
            r++;
            if (r == 1)
            {
                mIdleElapseTime = 0;
                mHero.anim.ActionChange(AnimationType.Idle);
            }
            else
            {
                mInMoving = false;
            }

            IdleSk sk = (IdleSk)r;
            SetState(sk);
        }

        #endregion

        public override void Exit()
        {
            mInMoving = false;
            mHero.ClearOldState();
        }
    }

}
