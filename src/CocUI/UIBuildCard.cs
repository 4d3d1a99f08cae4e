/*
 * Shows one building card: a building icon prefab loaded from the data's type, the data's level
 * applied through the icon's sprite mapper, and a count label. Init stores the data and a click
 * callback, then runs RefreshUI. Clicking toggles a cyan highlight and reports the card, or null,
 * to the callback. A count of zero hides the card and reports it.
 */
using UnityEngine;
using System;
using static DalsaVan.VirtualSceneSimulator;
///// 建筑卡片
namespace CocUI
{
    [ExecuteInEditMode]
    public class UIBuildCard : MonoBehaviour
    {
        public UISprite sprBg;
        public GameObject iconRoot;
        public UILabel txtNum;
        public Vector3 iconSize = Vector3.zero;

        private bool mIsSelected = false;
        /// <summary>
        /// Non-null once the icon is built; SetCardIcon checks it to skip rebuilding on later
        /// refreshes.
        /// </summary>
        private Tk2NguiSpriteMapper spriteMapper = null;
        private GameObject goIcon = null;
        private BuildCardData mData;
        private Action<UIBuildCard> mDlgClick;

        public BuildCardData CardData { get { return mData; } }

        public void Init(BuildCardData dt, Action<UIBuildCard> dlg = null)
        {
            mData = dt;
            mDlgClick = dlg;
            RefreshUI();
        }

        public void RefreshUI()
        {
            // Order matters: SetLevel and SetIconScale act on the icon and mapper that SetCardIcon
            // creates.
            SetCardIcon();
            SetLevel();
            SetNum();
        }

        public void OnClick()
        {
            // The callback gets this card when it becomes selected and null when it is deselected;
            // the background colour follows afterwards.
            mIsSelected = !mIsSelected;
            if (null != mDlgClick)
            {
                if (mIsSelected)
                {
                    mDlgClick(this);
                }
                else
                {
                    mDlgClick(null);
                }
            }
            if (mIsSelected)
            {
                OnSelected();
            }
            else
            {
                OnUnselected();
            }
        }

        public void OnSelected()
        {
            sprBg.color = Color.cyan;
        }

        public void OnUnselected()
        {
            sprBg.color = Color.white;
        }

        void Update()
        {
        }

        // 设置icon
        void SetCardIcon()
        {
            // Returns early when there is no data, the data list is empty, or the mapper already
            // exists, so repeated refreshes reuse one icon.
            if (mData == null || mData.data.Count <= 0 || null != spriteMapper)
            {
                return;
            }

            WOEObjectID idBuild = mData.type;
            UnityEngine.Object original = Resources.Load("NGUIBuildings/NGUI_" + idBuild.ToString(), typeof(GameObject));
            goIcon = UnityEngine.Object.Instantiate(original) as GameObject;
            // Scale and position are reset after parenting so the icon sits at the root's origin;
            // SetIconScale replaces the scale later.
            goIcon.transform.SetParent(iconRoot.transform);
            goIcon.transform.localScale = Vector3.one;
            goIcon.transform.localPosition = Vector3.zero;
            spriteMapper = goIcon.GetComponent<Tk2NguiSpriteMapper>();
        }

        // 设置等级
        void SetLevel()
        {
            if (mData == null)
            {
                return;
            }

            int lvl = mData.level;
            if (null != spriteMapper)
            {
                spriteMapper.SetLevel(lvl);
            }

            SetIconScale();
        }

        // 设置图片大小
        void SetIconScale()
        {
            if (null == goIcon)
            {
                return;
            }

            // Sprites are made pixel-perfect first so the bounds measured next use their native
            // sizes; the returned scale fits the icon inside iconSize.
            UISprite[] sps = goIcon.GetComponentsInChildren<UISprite>();
            foreach (var sp in sps)
            {
                sp.MakePixelPerfect();
            }

            WOEUtility.BoundsRect br = WOEUtility.GetConstrainBounds(goIcon.transform, iconSize);
            goIcon.transform.localScale = br.scale;
        }

        // 设置数量
        void SetNum()
        {
            if (mData == null)
            {
                return;
            }

            // A count of 3 shows x3, while a single item shows no number.
            if (mData.data.Count > 1)
            {
                txtNum.text = "x" + mData.data.Count;
            }
            else
            {
                txtNum.text = string.Empty;
            }

            // With nothing left, the card hides itself and passes itself to the callback; a card
            // shown again after being hidden starts deselected and white.
            if (mData.data.Count <= 0)
            {
                gameObject.SetActive(false);
                if (null != mDlgClick)
                {
                    mDlgClick(this);
                }
            }
            else if (!gameObject.activeSelf)
            {
                mIsSelected = false;
                OnUnselected();
                gameObject.SetActive(true);
            }
        }
    }
}
