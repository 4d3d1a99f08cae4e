/*
 * Shows one flag reward card and its accept button, observing a FlagRewards record so that each
 * data change redraws the card. Init stores the record, the callback, the arrow flag and whether
 * the card belongs to the current player, then attaches to the record and draws it. Without a
 * record the card falls back to the unreached look. Clicking accept passes the record to the
 * callback only while can_reward is above zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gof;
using EWarData;
namespace EWar
{
    [ExecuteInEditMode]
    public class EWarFlagRewardCard : MonoBehaviour, IObserver
    {

        [System.Serializable]
        public class UIFlagRef
        {
            public GameObject uiRoot;
            public UISprite sprFlag;
            public UILabel txtName;
            public UILabel txtIron;
        }

        public UIFlagRef uiFlag;
        public UIButtonEx btnAccept;
        public GameObject sprArrow;
        
        private FlagRewards mData = null;
        private Action<FlagRewards> mDlg = null;
        private bool mShowArrow = false;
        private bool mIsMe = false;


        void OnDestroy()
        {
            if (null == mData)
            {
                return;
            }
            mData.Detach(this);
        }

        /// <summary>
        /// Hides the flag and the arrow; the accept button stays visible, but disabled, only on the
        /// current player's card.
        /// </summary>
        public void SetUnreached(bool isMe)
        {
            uiFlag.uiRoot.SetActive(false);
            btnAccept.gameObject.SetActive(isMe);
            if(isMe)
            {
                //if no reward, disable the btn
                btnAccept.Disable();
            }
            sprArrow.SetActive(false);
        }

        public void Init(FlagRewards data, Action<FlagRewards> dlg, bool bShow, bool isMe)
        {
            mShowArrow = bShow;
            mData = data;
            mIsMe = isMe;
            mDlg = dlg;
            mData.Attach(this, this);
            RefreshUI();
        }

        /// <summary>
        /// Writes the first item's stack count into the iron label; a null or empty list, or a card
        /// with no iron label, leaves the label unchanged.
        /// </summary>
        public void SetFirstReward(List<Inv.Item> items)
        {
            if(null == items || items.Count <= 0)
            {
                return;
            }
            if (null != uiFlag.txtIron)
            {
                uiFlag.txtIron.text = items[0].stack.ToString();
            }
        }

        private void RefreshUI()
        {
            if(null == mData)
            {
                SetUnreached(mIsMe);
                return;
            }

            uiFlag.uiRoot.SetActive(true);

            uiFlag.sprFlag.spriteName = "ES" + mData.flag.ToString();
            uiFlag.txtName.text = mData.name;
            // Only the first reward's stack is shown, and an empty reward list leaves the label as
            // it was.
            if (null != uiFlag.txtIron && mData.rewards.Count >= 1)
            {
                uiFlag.txtIron.text = mData.rewards[0].stack.ToString();
            }

            // can_reward sets the button state: below zero hides it, zero shows it disabled, and
            // above zero shows it enabled.
            if(mData.can_reward < 0)
            {
                btnAccept.gameObject.SetActive(false);
                
            }
            else
            {
                btnAccept.gameObject.SetActive(true);
                if (mData.can_reward > 0)
                {
                    btnAccept.Enable();
                }
                else
                {
                    btnAccept.Disable();
                }
            }

            sprArrow.SetActive(mShowArrow);
        }


        // Use this for initialization
        void Start()
        {
        }

        public void OnAcceptClick()
        {
            // Uses the same rule as the button state, so a click with no record or with nothing to
            // claim does nothing.
            if(null == mData || mData.can_reward <= 0)
            {
                return;
            }

            if(null != mDlg)
            {
                mDlg(mData);
            }
        }

        public void OnDataChanged(ASubject dt)
        {
            RefreshUI();
        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
