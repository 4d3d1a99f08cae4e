/*
 * Holds one player mission: its id, progress and claim flag, with the matching tutorial config
 * looked up lazily by id. IsCompleted compares progress with the config's completion value. Cards
 * that show the mission subscribe to its Observer, and Notify asks that observer to redraw them.
 */
using Conf;
using Gof;

namespace WoeTut
{
    public class WoeMissionData
    {
        public string id = string.Empty;
        public CryptoIntVar progress = 0;
        public CryptoIntVar is_picked = 0;

        WoeTutorialConf mConf;
        public WoeTutorialConf Conf
        {
            get
            {
                if (null == mConf)
                {
                    // A missing config is not cached, so each access retries the lookup.
                    mConf = BaseConf<WoeTutorialConfManager>.Instance.GetConf(id);
                }
                return mConf;
            }
        }

        bool mDirty = false;
        public bool IsDirty
        {
            get
            {
                return mDirty;
            }
            set
            {
                mDirty = value;
            }
        }

        /// <summary>
        /// True once progress reaches the target. For example, progress 5 against CompleteVal 5
        /// gives true.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                int compVal = Conf.CompleteVal;
                if (progress >= compVal)
                {
                    return true;
                }
                return false;
            }
        }

        int mWeight = 0;
        public int Weight
        {
            get
            {
                return mWeight;
            }
            set
            {
                mWeight = value;
            }
        }

        WoeObserverProxy mObserver;
        public WoeObserverProxy Observer
        {
            get
            {
                if (null == mObserver)
                {
                    // Created on first access, so a mission that no card watches never allocates
                    // an observer.
                    mObserver = WoeObserverProxy.NewInstance();
                }
                return mObserver;
            }
        }

        public void Notify()
        {
            Observer.OnDataChanged();
        }

    }
}
