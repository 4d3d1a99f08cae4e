/*
 * Shows a tabbed introduction to union war. Each entry in checkboxes pairs a tab checkbox with the
 * content object it reveals. Start attaches one shared state-change handler to every tab and hides
 * all contents. On the first Update it checks the tab that matches the active calendar state. When
 * a tab becomes checked, the handler moves the arrow under it, shows only its contents, resets the
 * scroll panel and stretches the background to the panel's content height. OnDestroy detaches the
 * handlers again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EWar
{
    [ExecuteInEditMode]
    public class EWarIntro : MonoBehaviour
    {
        [System.Serializable]
        public class CheckboxCom
        {
            public UICheckbox ckbox;
            public GameObject goContexts;
        }

        public List<CheckboxCom> checkboxes;
        public UISprite sprArrow;
        public Transform clrBg;
        public UIDraggablePanel dgPanel;

        /// <summary>
        /// Set in Start and cleared by the next Update, so the initial tab is picked one frame
        /// after Start, not inside it.
        /// </summary>
        bool mNeedResetTab;

        public static void Open(Transform root,float uiZ)
        {
            Vector3 pos = Vector3.zero;
            // The caller sets only the z depth; x and y stay at zero. The callers shown pass -100.
            pos.z = uiZ;
            EWarIntro prefab = PrefabAssets.Instance.ewarPfbs.pfbIntro;
            EWarIntro obj = Instantiate(prefab) as EWarIntro;
            obj.transform.SetParent(root);
            obj.transform.localPosition = pos;
            obj.transform.localScale = Vector3.one;
        }
	
        // Use this for initialization
        void Start()
        {
            if (!Application.isPlaying) return;
            
            AttackDlgs();
            // With no argument nothing matches, so every content group is hidden until a tab is
            // checked.
            SetActiveContexts();
            mNeedResetTab = true;
        }

        void SetCurrentState()
        {
            var calendar = Gof.Singleton<EWarDataManager>.Instance.ActiveCalendar;
            // Enum.Parse turns the calendar's state name into an EWarStateSk value and uses its
            // number as a tab index. It throws if the name is not a member of the enum.
            int tabIdx = (int)System.Enum.Parse(typeof(EWarData.EWarStateSk), calendar.state);
            // Wraps states past the last tab; for example, enum value 4 with 3 tabs selects tab 1.
            tabIdx %= checkboxes.Count;
            checkboxes[tabIdx].ckbox.isChecked = true;
        }

        void OnDestroy()
        {
            // Clears the delegates so the checkboxes stop calling into this destroyed component.
            RemoveDlgs();
        }
        
        // Update is called once per frame
        void Update()
        {
            if(mNeedResetTab)
            {
                mNeedResetTab = false;
                SetCurrentState();
            }
        }

        public void OnClosedClick()
        {
            GameObject.Destroy(gameObject);
        }

        void AttackDlgs()
        {
            foreach (var ck in checkboxes)
            {
                ck.ckbox.onStateChange = OnCheckboxStateChanged;
            }
        }

        void RemoveDlgs()
        {
            foreach (var ck in checkboxes)
            {
                ck.ckbox.onStateChange = null;
            }
        }

        void OnCheckboxStateChanged(bool state)
        {
            // UICheckbox.current tells which checkbox fired. Events from checkboxes not in the
            // list, and events from a checkbox being unchecked, are ignored, so only the newly
            // checked tab acts.
            var ckCom = GetSelectedCheckboxCom(UICheckbox.current);
            if (ckCom == null) return;
            if (state == false) return;
            int ckIdx = checkboxes.IndexOf(ckCom);
            float localX = ckCom.ckbox.transform.localPosition.x;
            var pos = sprArrow.transform.localPosition;
            // Only x follows the tab, so the arrow keeps its y and z.
            pos.x = localX;
            sprArrow.transform.localPosition = pos;
            SetActiveContexts(ckCom);
        }

        void SetActiveContexts(CheckboxCom ckcom = null)
        {
            foreach(var ck in checkboxes)
            {
                if (ck == ckcom)
                {
                    ck.goContexts.SetActive(true);
                }
                else
                {
                    ck.goContexts.SetActive(false);
                }
            }
            // The panel is reset before its bounds are read, so the background's y scale equals
            // the height of the newly shown contents.
            dgPanel.ResetPosition();
            var scale = clrBg.localScale;
            scale.y = dgPanel.bounds.size.y;
            clrBg.localScale = scale;
        }

        CheckboxCom GetSelectedCheckboxCom(UICheckbox ck)
        {
            foreach (var ckcom in checkboxes)
            {
                if(ck == ckcom.ckbox)
                {
                    return ckcom;
                }
            }
            return null;
        }
    }
}
