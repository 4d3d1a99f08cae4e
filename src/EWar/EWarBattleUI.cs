/*
 * Shows one enemy member chosen from a list of block houses. The static Open instantiates the
 * panel prefab under a given root and fills it, and Close tears down the single open instance
 * together with its avatar. The panel shows the member's name, reward, attack rate, lost stars and
 * avatar, and lets the player step through the list with wrap-around. A battle starts only when
 * both the caller's flag and the member's can_attack allow it. Each step reloads map view data,
 * whose callback can switch battling off, and a successful battle load leaves the scene and
 * destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Gof;
using EWarData;
using Conf;
using EWarEvent;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarBattleUI : MonoBehaviour
    {
        public UILabel txtPlayerName;
        public UILabel txtLevel;
        public Transform AvatarPanel;

        public UILabel txtName;

        public UIButtonEx btnBattle;

        public EWarResultUI.UIResRef uiRes;

        public UILabel txtRate;
        public List<UISprite> stars;

        private EWarBlockHouse mCurSelected = null;
        private List<EWarBlockHouse> mMembers = null;
        private bool mCanBattle = false;
        /// <summary>
        /// Holds only the most recent instance created through Open, and Close acts only on that
        /// instance.
        /// </summary>
        private static EWarBattleUI sInstance = null;
        private PlayerAvatar avatar;
        public static void Open(Transform tRoot, EWarBlockHouse sel, List<EWarBlockHouse> members, bool canBattle)
        {
            var tPfb = PrefabAssets.Instance.ewarPfbs.pfbBattleUI;
            sInstance = (EWarBattleUI)GameObject.Instantiate(tPfb);
            sInstance.transform.SetParent(tRoot);
            sInstance.transform.localPosition = Vector3.zero;
            sInstance.transform.localScale = Vector3.one;
            sInstance.Init(sel, members, canBattle);
        }

        public static void Close()
        {
            if (null != sInstance)
            {
                if(sInstance.avatar != null)
                {
                    // The avatar is destroyed before the panel and its field is cleared, so the
                    // avatar is not touched a second time.
                    Destroy(sInstance.avatar.gameObject);
                    sInstance.avatar = null;
                }
                Destroy(sInstance.gameObject);
                sInstance = null;
            }
        }

        private void Init(EWarBlockHouse sel, List<EWarBlockHouse> members, bool canBattle)
        {
            mCurSelected = sel;
            mMembers = members;
            mCanBattle = canBattle;
            RefreshUI();
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void RefreshUI()
        {

            if (null == mCurSelected)
            {
                return;
            }
            EWarMemberData dt = mCurSelected.Data;

            txtName.text = dt.index + ". " + dt.nickname;

            // The battle button ends up enabled only when mCanBattle is true and can_attack is
            // above zero; can_attack 0 disables it even when mCanBattle is true.
            if (mCanBattle)
            {
                btnBattle.Enable();
            }
            else
            {
                btnBattle.Disable();
            }
            if (dt.can_attack <= 0)
            {
                btnBattle.Disable();
            }

            RefreshRes();
            RefreshStar();
            setPlayerAvatar();
        }

        private void RefreshRes()
        {
            EWarMemberData dt = mCurSelected.Data;

            uiRes.txtGold.text = dt.win_reward.gold.ToString();
            uiRes.txtOil.text = dt.win_reward.oil.ToString();
            uiRes.txtIron.text = dt.win_reward.iron.ToString();
        }

        private void RefreshStar()
        {
            EWarMemberData dt = mCurSelected.Data;

            txtRate.text = dt.attack_rate + "%";

            // Stars with an index below lost_star are shown in color and the rest in gray, so
            // lost_star 2 with three stars colors stars 0 and 1 and grays star 2.
            for (int i = 0; i < stars.Count; ++i)
            {
                if (i < dt.lost_star)
                {
                    stars[i].grayScale = 0;
                }
                else
                {
                    stars[i].grayScale = 1;
                }
            }
        }
        private void setPlayerAvatar()
        {
            txtPlayerName.text = mCurSelected.Data.nickname;
            txtLevel.text = mCurSelected.Data.level.ToString();
            // The avatar is created once and reused, so later refreshes from paging only swap its
            // avatar and frame.
            if(avatar == null)
            {
                GameObject playerRes = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
                if (playerRes != null)
                {
                    avatar = (GameObject.Instantiate(playerRes) as GameObject).GetComponent<PlayerAvatar>();
                    avatar.transform.parent = AvatarPanel;
                    avatar.transform.localScale = Vector3.one;
                    avatar.transform.localPosition = Vector3.zero;
                    // Clicks on the avatar are switched off, so it only displays.
                    avatar.EnableClick(false);
                }
            }
            avatar.ChangeAvatar(mCurSelected.Data.avatar);
            avatar.ChangeAvatarFrame(mCurSelected.Data.avatar_frame);
        }
        public void OnPreClick()
        {
            if (null == mMembers)
            {
                return;
            }

            // A selection that is not in the list leaves the panel unchanged.
            int sel = mMembers.IndexOf(mCurSelected);
            if (-1 == sel)
            {
                return;
            }

            // Stepping back from the first member wraps to the last, so with 3 members index 0
            // moves to 2.
            if (sel > 0)
            {
                sel -= 1;
            }
            else
            {
                sel = mMembers.Count - 1;
            }

            mCurSelected = mMembers[sel];
            RefreshUI();

            // Map view data is reloaded for the newly shown member, and its callback can turn
            // battling off.
            EWarDataManager.Instance.LoadMapViewData(mCurSelected.Data.uid, OnEWarMapViewTrigger);
            
        }
        public void OnNextClick()
        {
            if (null == mMembers)
            {
                return;
            }

            int sel = mMembers.IndexOf(mCurSelected);
            if (-1 == sel)
            {
                return;
            }

            // Stepping past the last member wraps to the first, so with 3 members index 2 moves to
            // 0.
            if (sel < mMembers.Count - 1)
            {
                sel += 1;
            }
            else
            {
                sel = 0;
            }

            mCurSelected = mMembers[sel];
            RefreshUI();

            EWarDataManager.Instance.LoadMapViewData(mCurSelected.Data.uid, OnEWarMapViewTrigger);
        }

        public void OnBattleClick()
        {
            // Repeats the checks RefreshUI applies to the button, so a click does nothing unless
            // mCanBattle is set and the member still has can_attack above zero.
            if (!mCanBattle)
            {
                return;
            }
            var dt = mCurSelected.Data;
            if (dt.can_attack <= 0)
            {
                return;
            }

            EWarDataManager.Instance.LoadBattleData(mCurSelected.Data, OnEWarSnsBattleTrigger, true);
        }

        private void OnEWarSnsBattleTrigger(int code)
        {
            // Any nonzero code leaves the panel open and the scene unchanged.
            if (0 != code)
            {
                return;
            }
            WOECamera.instance.activeSceneManager.Exit();
            Destroy(gameObject);
        }
        private void OnEWarMapViewTrigger(EWarData.EWarNewMapData mapDt)
        {
            // Once my_left_attacks reaches zero, battling is switched off; within this class only
            // Init sets mCanBattle again.
            if(mapDt.my_left_attacks <= 0)
            {
                mCanBattle = false;
                RefreshUI();
            }
        }
    }

}
