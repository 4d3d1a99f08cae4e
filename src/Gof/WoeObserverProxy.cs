/*
 * Holds a list of IWoeObserver without duplicates. Instances come only from NewInstance, and
 * OnDataChanged notifies observers from the last added to the first.
 */
using System;
using System.Collections.Generic;

namespace Gof {
    public class WoeObserverProxy {
        private List<IWoeObserver> mObservers;

        private WoeObserverProxy() {
            mObservers = new List<IWoeObserver>();
        }

        public static WoeObserverProxy NewInstance() {
            return new WoeObserverProxy();
        }


        public void AddObserver(IWoeObserver obv) {
            if (!mObservers.Contains(obv)) {
                mObservers.Add(obv);
            }
        }

        public void RemoveObserver(IWoeObserver obv) {
            mObservers.Remove(obv);
        }

        public void ClearObservers() {
            mObservers.Clear();
        }

        public void OnDataChanged() {
            // Null entries are removed before any observer is called.
            for (int i = mObservers.Count - 1; i >= 0; i--) {
                if (mObservers[i] == null) {
                    mObservers.Remove(mObservers[i]);
                }
            }

            // Walking backward means an observer that removes itself during its callback does not
            // cause an unvisited observer to be skipped.
            for (int i = mObservers.Count - 1; i >= 0; i--) {
                mObservers[i].OnDataChanged();

            }
        }
    }
}
