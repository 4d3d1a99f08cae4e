/*
 * Shows how many reports are unread on a prompt toggle. Awake fixes the type at 10, the base Start
 * then registers the data with the prompt manager, and each run of the toggle reads the count
 * again and shows or hides its badge.
 */
using UnityEngine;

namespace CocUI
{
    public class FeedbackPrompt : PromptToggle
    {
        public const int PromptType = 10;

        public UILabel txtNum;

        private void Awake()
        {
            data.type = PromptType;
        }

        protected override void Start()
        {
            base.Start();
        }

        public override void OnInitToggle()
        {
            base.OnInitToggle();

            int num = DalteRen.instance.GetUnreadReportNum();
            data.number = num;
            // The label's parent object is the badge, so a count of zero hides it and keeps no old
            // number visible.
            if(num > 0)
            {
                txtNum.text = num.ToString();
                txtNum.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                txtNum.transform.parent.gameObject.SetActive(false);
            }
        }
    }
}
