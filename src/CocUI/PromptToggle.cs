using UnityEngine;

namespace CocUI
{
    public class PromptToggle : MonoBehaviour
    {
        public PromptData data;

        protected virtual void Start()
        {
            // Get ui obj prompt dialog.
            data.evtRun = OnInitToggle;

            PromptManager.Instance.RegisterPromptData(data);
        }

        private void OnClick()
        {
            PromptManager.Instance.SetNextPromptData(data);
        }

        // update ui obj when prompt manager run 
        //the logic when prompt dialog show.
        public virtual void OnInitToggle()
        {
        }
    }
}
