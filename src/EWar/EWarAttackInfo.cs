/*
 * Keeps one shared panel that shows a block house's member data (index, name, best attacker,
 * attack rate, lost stars and win reward) and sends button presses to a caller-supplied callback
 * tagged with an AtkInfoSK value. Open builds the panel only once and hands it the selected house
 * and the house list. SetRespDlg then stores the battle and opponent flags and draws the labels
 * for the first time. The previous and next handlers step through the list with wrap-around,
 * report ChangedHouse and redraw. OnDestroy clears the static reference, so the next Open builds a
 * new panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EWar
{
    //保证Z-Deepth
    [ExecuteInEditMode]
    public class EWarAttackInfo : MonoBehaviour
    {
        /// <summary>
        /// Tells the callback which action was requested for the house passed with it.
        /// </summary>
        public enum AtkInfoSK
        { 
            View,
            Battle,
            Replay,
            ChangedHouse,
        }
        #region Singleton UIs...
        /// <summary>
        /// Holds the single live panel. OnDestroy clears it whether the panel is closed through
        /// OnClose or OnClosedClick.
        /// </summary>
        private static EWarAttackInfo sInstance = null;
        /// <summary>
        /// Only the first call instantiates the prefab and applies root and z. Later calls reuse
        /// the existing panel in place and only replace its house data.
        /// </summary>
        public static EWarAttackInfo Open(Transform root, float z, EWarBlockHouse selHouse, List<EWarBlockHouse> houses)
        {
            if (null == sInstance)
            {
                Vector3 lPos = Vector3.zero;
				EWarAttackInfo aInfo = PrefabAssets.Instance.ewarPfbs.pfbAttackInfo;
				sInstance = Instantiate<EWarAttackInfo>(aInfo);
                
                sInstance.transform.SetParent(root);
                sInstance.transform.localScale = Vector3.one;

                lPos.z = z;
                sInstance.transform.localPosition = lPos;
            }
            sInstance.Init(selHouse, houses);
            return sInstance;
        }

        /// <summary>
        /// Destruction is deferred by Unity, and sInstance is reset in OnDestroy rather than here.
        /// </summary>
        public static void OnClose()
        {
            if (null == sInstance)
            {
                return;
            }
            Destroy(sInstance.gameObject);
        }
        #endregion

        public UILabel txtName;
        public UILabel txtAtkName;
        public UILabel txtAtkRate;

        public List<UISprite> stars;

        public EWarResultUI.UIResRef uiRes;

        public UIButtonEx btnReplay;
        public UIButtonEx btnBattle;
        public UIButtonEx btnViewOppo;

        private Action<AtkInfoSK, EWarBlockHouse> mRespDlg;

        private EWarBlockHouse mSelHouse;
        private List<EWarBlockHouse> mHouses;

        /// <summary>
        /// Only stores the references and draws nothing, so labels stay stale until SetRespDlg or a
        /// house change calls RefreshUis.
        /// </summary>
        public void Init(EWarBlockHouse selHouse, List<EWarBlockHouse> houses)
        {
            mSelHouse = selHouse;
            mHouses = houses;
        }

        private bool mCanBattle;
        private bool mInOppo;
        public void SetRespDlg(Action<AtkInfoSK, EWarBlockHouse> dlg, bool canBattle, bool inOppo)
        {
            mInOppo = inOppo;
            mCanBattle = canBattle;
            mRespDlg = dlg;
            RefreshUis();
        }

        void OnDestroy()
        {
            sInstance = null;
            StopAllCoroutines();
        }
        void Update()
        {

        }

        public void OnClosedClick()
        {
            Destroy(this.gameObject);
        }
        public void OnIntroClick()
        {
            EWarIntro.Open(transform.parent, -100f);
        }

        /// <summary>
        /// The first lost_star icons get grayScale 0 and the rest get 1. For example, lost_star 2
        /// with three stars gives stars 0 and 1 at 0 and star 2 at 1.
        /// </summary>
        private void RefreshUis()
        {
            if (null == mSelHouse)
            {
                return;
            }

            EWarData.EWarMemberData mData = mSelHouse.Data;
            txtName.text = mData.index + ". " + mData.nickname;
            txtAtkName.text = mData.best_be_atk_index + ". " + mData.best_be_atk_name;
            txtAtkRate.text = mData.attack_rate + "%";
            for(int i = 0, cnt = stars.Count; i < cnt; i++)
            {
                if(i < mData.lost_star)
                {
                    stars[i].grayScale = 0;
                }
                else
                {
                    stars[i].grayScale = 1;
                }
            }

            uiRes.txtGold.text = mData.win_reward.gold.ToString();
            uiRes.txtOil.text = mData.win_reward.oil.ToString();
            uiRes.txtIron.text = mData.win_reward.iron.ToString();

            // The replay group appears only when the house has lost at least one star.
            if(mData.lost_star > 0)
            {
                btnReplay.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                btnReplay.transform.parent.gameObject.SetActive(false);
            }

            // Outside the opponent view the battle button is hidden, and the enable checks below
            // are skipped.
            if (!mInOppo)
            {
                btnBattle.gameObject.SetActive(false);
                return;
            }
            else
            {
                btnBattle.gameObject.SetActive(true);
            }
            // Battle stays enabled only when the caller allowed battle and the house still has
            // can_attack above zero.
            bool enable = true;
            if (!mCanBattle)
            {
                enable = false;
            }
            if (mData.can_attack <= 0)
            {
                enable = false;
            }
            if (enable)
            {
                btnBattle.Enable();
            }
            else
            {
                btnBattle.Disable();
            }
        }
        public void OnPreBlockHouse()
        {
            if (null == mSelHouse)
            {
                return;
            }
            // If the selected house is not in the list, the selection stays unchanged and no
            // callback fires.
            int idx = mHouses.IndexOf(mSelHouse);
            if (-1 == idx)
            {
                return;
            }
            // Wraps backwards. With 5 houses, index 0 becomes 4.
            idx = idx > 0 ? idx - 1 : mHouses.Count - 1;
            mSelHouse = mHouses[idx];
            if (null != mRespDlg)
            {
                mRespDlg(AtkInfoSK.ChangedHouse, mSelHouse);
            }
            RefreshUis();
        }
        public void OnNextBlockHouse()
        {
            if (null == mSelHouse)
            {
                return;
            }
            int idx = mHouses.IndexOf(mSelHouse);
            if (-1 == idx)
            {
                return;
            }
            // Wraps forwards. With 5 houses, index 4 becomes 0.
            idx = idx >= mHouses.Count - 1 ? 0 : idx + 1;
            mSelHouse = mHouses[idx];
            if (null != mRespDlg)
            {
                mRespDlg(AtkInfoSK.ChangedHouse, mSelHouse);
            }
            RefreshUis();
        }
        public void OnReplayClick()
        {
            if (null != mRespDlg)
            {
                mRespDlg(AtkInfoSK.Replay, mSelHouse);
            }
        }
        public void OnViewOppoClick()
        {
            if (null != mRespDlg)
            {
                mRespDlg(AtkInfoSK.View, mSelHouse);
            }
        }
        public void OnBattleClick()
        {
            if (null != mRespDlg)
            {
                // Checks can_attack again at click time, so a Battle request is never sent for a
                // house with no attacks left, whatever the button state.
                if (null == mSelHouse || mSelHouse.Data.can_attack <= 0)
                {
                    return;
                }
                mRespDlg(AtkInfoSK.Battle, mSelHouse);
            }
        }
    }
}
