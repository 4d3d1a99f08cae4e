using CocUI;
using UnityEngine;
using Conf;

namespace CocUI
{
    [ExecuteInEditMode]
    public class HeroDungeonCard : MonoBehaviour
    {
        public GameObject lockRoot;
        public UISprite heroIcon;

        private HeroData mData;

        private StageConf mCfg;

        private HeroSK mState = HeroSK.None;

        public bool IsAvailable
        {
            get
            {
                if (mState == HeroSK.Available) return true;
                return false;
            }
        }

        public StageConf Stage
        {
            get { return mCfg; }
        }

        public void SetCardData(HeroData h)
        {
            mData = h;
            WOEObjectID objId = (WOEObjectID)h.objectID;
            mCfg = DungeonConfManager.Instance.GetConf(objId, DungeonSK.Single);
            mState = HeroSK.Available;
            UpdateCardUI();
        }

        public void SetCardData(WOEObjectID hid)
        {
            mCfg = DungeonConfManager.Instance.GetConf(hid, DungeonSK.Single);
            mState = HeroSK.Unavailable;
            UpdateCardUI();
        }

        void UpdateCardUI()
        {
            heroIcon.spriteName = mCfg.hero_icon;
            heroIcon.MakePixelPerfect();
            lockRoot.SetActive(false);

            if (mState == HeroSK.Unavailable)
            {
                CocUIUtility.SetGray(transform, 1f, false);
            }
            else
            {
                CocUIUtility.SetGray(transform, 0, false);
            }
        }

        public void OnClick()
        {
            return;
        }

        private enum HeroSK
        {
            None = 0,
            Unavailable = 1,
            Available = 2,
            Done = 3,
        }
    }
}
