using System.Collections.Generic;
using UnityEngine;

namespace CocUI
{
    // Prompt information
    [System.Serializable]
    public class PromptData
    {
        public int type;        // type of prompt
        public int depth;       // the depth of prompt, for prompt ui object it is panel depth.
        // If type is the same means at the same scene, its can compare by depth.
        // The bigger depth will display in front of lower depth.
        public int number;      // reserve
        // Any prompt ui chagned body, please extends from PromptData
        // reset this delegate, will call when prompt should update ui.
        public System.Action evtRun;       // updata ui event
        // The logic when prompt dialog show.
        public virtual void Run()
        {
            if (evtRun != null)
            {
                evtRun();
            }
        }
    }

    public class PromptManager : MonoBehaviour
    {
        // Prompt queue waiting for process.
        private List<PromptData> mProcessQueue;
        // Dict: key(type), value(list)
        private Dictionary<int, List<PromptData>> mPrompts;

        private static PromptManager sInstance = null;
        public static PromptManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = GameObject.FindObjectOfType<PromptManager>();
                    if (sInstance == null)
                    {
                        GameObject obj = new GameObject("_PromptManager");
                        sInstance = obj.AddComponent<PromptManager>();
                    }
                    sInstance.InitDict();
                }
                return sInstance;
            }
        }

        private void InitDict()
        {
            mPrompts = new Dictionary<int, List<PromptData>>();
            mProcessQueue = new List<PromptData>();
        }

        private void Update()
        {
            UpdateProcessQueue();
        }

        private void UpdateProcessQueue()
        {
            if (mProcessQueue.Count <= 0) return;
            int count = mProcessQueue.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                List<PromptData> tgList = GetNextPromptData(mProcessQueue[i]);
                if (tgList == null || tgList.Count <= 0) continue;

                // Loop prompt data.
                foreach (PromptData one in tgList)
                {
                    one.Run();
                }
                mProcessQueue.RemoveAt(i);
            }
        }

        // add prompt data.
        public void RegisterPromptData(PromptData tg)
        {
            // If prompt data is exists ,replaced it(to reset the delegate, reset ui objects)
            // if not exists, just add it.
            PromptData exist = ReplacedExistPromptData(tg);
            if (exist == null)
            {
                AddPromptData(tg);
            }
        }

        // Call this func wait for back to login chat scene.
        // waiting for process prompts.
        public void SetNextPromptData(PromptData curTg)
        {
            mProcessQueue.Add(curTg);
        }

        // Intert prompt data to mPrompts
        private void AddPromptData(PromptData tg)
        {
            List<PromptData> tgList = null;
            if (mPrompts.ContainsKey(tg.type))
            {
                tgList = mPrompts[tg.type];
            }
            else
            {
                tgList = new List<PromptData>();
                mPrompts.Add(tg.type, tgList);
            }
            tgList.Add(tg);
            tgList.Sort(PromptComparer);
        }

        // find exist promptdata, and put the new data to the old one.
        // Think of the prompt ui mybe is on ui scene. then it have to change ui root, so reset it is needed.
        private PromptData ReplacedExistPromptData(PromptData tg)
        {
            if (!mPrompts.ContainsKey(tg.type)) return null;

            List<PromptData> tgList = mPrompts[tg.type];
            for (int i = 0; i < tgList.Count; i++)
            {
                if (tgList[i].depth == tg.depth)
                {
                    if (tgList[i] != tg)
                    {
                        tgList[i] = tg;
                    }
                    return tgList[i];
                }
            }

            return null;
        }

        // check next prompt datas
        private List<PromptData> GetNextPromptData(PromptData tg)
        {
            if (!mPrompts.ContainsKey(tg.type)) return null;

            List<PromptData> tgList = mPrompts[tg.type];

            int tempNextDepth = -1;
            int tempCurDepth = tg.depth;
            List<PromptData> re = new List<PromptData>();

            for (int i = tgList.Count - 1; i >= 0; i--)
            {
                if (tgList[i].depth <= tempCurDepth) continue;

                // found one at start.
                if (tempNextDepth < 0) tempNextDepth = tgList[i].depth;

                if (tgList[i].depth > tempNextDepth) continue;

                re.Add(tgList[i]);
            }

            return re;
        }

        // Sort PromptData list by depth, bigger depth first.
        private int PromptComparer(PromptData one, PromptData two)
        {
            if (one.depth > two.depth) return -1;
            if (one.depth < two.depth) return 1;
            return 0; // they are equal 
        }
    }
}
