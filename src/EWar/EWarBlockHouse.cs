/*
 * Draws one member's block house on the war map and keeps it in step with its EWarMemberData by
 * registering as an observer of that data. InitData attaches to the data and defers the first draw
 * to the next Update, while change notifications redraw at once; OnDestroy detaches. A draw sets
 * the name and the town sprite, then shows one marker per remaining attack. It grays every active
 * child sprite when an opponent house can no longer be attacked, then lays the stars, the damage
 * effect, the broken sprite and the mirrored direction over that.
 */
using UnityEngine;
using Conf;
using EWarData;
using Gof;
using System.Collections.Generic;

namespace EWar
{

    [ExecuteInEditMode]
    public class EWarBlockHouse : MonoBehaviour, IObserver
    {
        /// <summary>
        /// A house that has lost this many stars or more is drawn with the broken sprite in place
        /// of its town sprite.
        /// </summary>
        private const int sCompleteBrokenLevel = 3;
        private const string sCompleteBrokenSprite = "GWarCityB";

        public GameObject root;
        
        public UILabel txtNickname;
        public UISprite sprTown;
        public GameObject goFx;
        public List<GameObject> attacks;
        public List<UISprite> stars;
        public UILabel txtStarMult;

        private EWarMemberData mData = null;
        private bool mInOppo = false;
        private bool mNeedUpdate = false;

        /// <summary>
        /// Runs the redraw requested by InitData once, on the next frame, and then clears the
        /// request.
        /// </summary>
        void Update()
        {
            if (mNeedUpdate)
            {
                mNeedUpdate = false;
                RefreshUI();
            }
        }

        void OnDestroy()
        {
            if (null != mData)
            {
                mData.Detach(this);
            }
            
        }

        public EWarMemberData Data
        {
            get
            {
                return mData;
            }
        }

        public void InitData(EWarMemberData dt, bool bInOppo)
        {
            mInOppo = bInOppo;
            mData = dt;
            mData.Attach(this, this);
            mNeedUpdate = true;
        }

        public void RefreshUI()
        {
            if(null == mData)
            {
                return;
            }

            txtNickname.text = mData.index + ". " + mData.nickname;

            sprTown.spriteName = Conf.EWarConfManager.Instance.DefaultConf.GetHouseName(mData.town);
            sprTown.MakePixelPerfect();

            // Markers beyond the list length are ignored, so left_attacks 5 with 3 markers shows
            // all three.
            HideAllAttaks(attacks);
            for(int i = 0; i < mData.left_attacks; ++i)
            {
                if(i < attacks.Count)
                {
                    attacks[i].gameObject.SetActive(true);
                }
            }

            // Stars start hidden, and SetStarState shows them again only when at least one star
            // has been lost.
            HideAllAttaks(stars);

            // Order matters here. SetAttackState grays every active child sprite first, then
            // SetStarState sets each star's own gray level and SetHouseEffect may replace the town
            // sprite, so these later steps override the blanket gray.
            SetAttackState();
            SetStarState();
            SetHouseEffect();
            
            SetHouseDir();
        }

        private void SetStarState()
        {
            int mult = mData.star_mult;
            // The multiplier label appears only when a star has been lost and star_mult is above
            // 1: star_mult 2 with lost_star 0 shows nothing, and with lost_star 1 it shows "x2".
            if (mData.lost_star < 1)
            {
                mult = 0;
            }
            if (mult > 1)
            {
                txtStarMult.text = "x" + mult;
            }
            else
            {
                txtStarMult.text = string.Empty;
            }
            if(mData.lost_star <= 0)
            {
                return;
            }
            //star

            for (int i = 0; i < stars.Count; ++i)
            {
                stars[i].gameObject.SetActive(true);
                if (i < mData.lost_star)
                {
                    stars[i].grayScale = 0;
                }
                else
                {
                    stars[i].grayScale = 1;
                }
            }
        }

        private void SetAttackState()
        {
            bool gray = false;
            // Only opponent houses are grayed, and only when can_attack is zero or less.
            if(mInOppo && mData.can_attack <= 0)
            {
                gray = true;
            }

            // GetComponentsInChildren without arguments skips inactive objects, so the stars
            // hidden just before are not touched here.
            var arrUI = GetComponentsInChildren<UISprite>();

            float val = 0f;
            if(gray)
            {
                val = 1f;
            }
            foreach (var item in arrUI)
            {
                item.grayScale = val;
            }
        }

        private void SetHouseEffect()
        {
            if(mData.lost_star >= sCompleteBrokenLevel)
            {
                goFx.SetActive(false);
                // This replaces the sprite chosen from the town earlier in RefreshUI, so a fully
                // broken house always shows the broken sprite.
                sprTown.spriteName = sCompleteBrokenSprite;
                sprTown.MakePixelPerfect();
            }
            else if (mData.lost_star > 0)
            {
                goFx.SetActive(true);
            }
            else
            {
                goFx.SetActive(false);
            }
        }

        private void SetHouseDir()
        {
            Vector3 scl = Vector3.one;
            if (mInOppo)
            {
                scl.x = -1;
            }
            // Flipping the x scale of the town sprite's parent mirrors that whole group for
            // opponent houses.
            sprTown.transform.parent.transform.localScale = scl;
        }

        private void HideAllAttaks(List<GameObject> srcArr)
        {
            for(int i = 0; i < srcArr.Count; ++i)
            {
                srcArr[i].SetActive(false);
            }
        }

        private void HideAllAttaks(List<UISprite> srcArr)
        {
            for (int i = 0; i < srcArr.Count; ++i)
            {
                srcArr[i].gameObject.SetActive(false);
            }
        }

        public void OnDataChanged(ASubject dt)
        {
            RefreshUI();
        }
        
    }

}
