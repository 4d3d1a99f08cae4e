/*
 * Single window with a tutorial tab and an achievement tab. Open loads the prefab from Resources
 * the first time, parents it under the given root and wires the tab checkboxes. Later calls only
 * reactivate it. Close only hides the window, so its state survives until the object is destroyed.
 * Selecting a tab fills the matching panel from the tutorial manager or the achievement UI.
 */
using System;
using Gof;
using UnityEngine;
using System.Collections.Generic;
using Conf;

namespace WoeTut
{
    public class WoeTutorialAndAchievementUI : MonoBehaviour
    {

        private const string cResName = "WoeTutorialAndAchievementUI";

        public enum TutTab
        {
            Tutorial,
            Achievement
        }

        /// <summary>
        /// Each checkbox's position must match the TutTab value: index 0 is the tutorial tab and
        /// index 1 is the achievement tab.
        /// </summary>
        public List<UICheckboxEx> ckGroups;
        public WoeTutorialUI mTutorialUI;
        public WoeAchievementUI mAchievementUI;

        private static WoeTutorialAndAchievementUI sInstance = null;
        public static WoeTutorialAndAchievementUI Open(Transform tRoot)
        {
            if (null == sInstance)
            {
                WoeTutorialAndAchievementUI rsr = Resources.Load<WoeTutorialAndAchievementUI>(cResName);
                sInstance = Instantiate<WoeTutorialAndAchievementUI>(rsr);
                sInstance.transform.SetParent(tRoot);
                sInstance.transform.localPosition = Vector3.zero;
                sInstance.transform.localScale = Vector3.one;

                sInstance.Init();
            }
            sInstance.gameObject.SetActive(true);

            return sInstance;
        }

        public static void Close()
        {
            if (null == sInstance)
            {
                return;
            }
            sInstance.gameObject.SetActive(false);
        }

        void OnDestroy()
        {
            // Clears the static reference so the next Open loads a fresh instance.
            if (null != sInstance)
            {
                sInstance = null;
            }
        }

        void Start()
        {

        }

        void Update()
        {

        }

        private void Init()
        {
            for (int i = 0; i < ckGroups.Count; ++i)
            {
                ckGroups[i].onStateChanged = OnTabStateChanged;
            }
        }

        void OnTabStateChanged(UICheckboxEx ck)
        {
            // Ignores unchecking, so only the newly selected tab triggers loading.
            if (!ck.IsChecked)
            {
                return;
            }
            int idx = ckGroups.IndexOf(ck);
            if (idx == (int)TutTab.Tutorial)
            {
                GotoTutorial();
            }
            else if (idx == (int)TutTab.Achievement)
            {
                GotoAchievement();
            }
        }

        public void OnCloseClick()
        {
            Close();
        }

        /// <summary>
        /// Checks the tab's box and relies on its state-change callback, set up in Init, to load
        /// the panel.
        /// </summary>
        public void OpenTutorial()
        {
            int idx = (int)TutTab.Tutorial;
            ckGroups[idx].IsChecked = true;
        }

        public void OpenAchievements()
        {
            int idx = (int)TutTab.Achievement;
            ckGroups[idx].IsChecked = true;
        }

        private void GotoTutorial()
        {
            mTutorialUI.SetData(WoeTutorialManager.Instance.Data);
        }

        private void GotoAchievement()
        {
            mAchievementUI.SetAchievementCards();
        }
    }

}
