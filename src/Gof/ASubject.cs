/*
 * Keeps observers keyed by the MonoBehaviour that runs them. Attach adds an entry or revives one,
 * Detach only marks it, and NotifyChanged first purges marked entries and those whose runner was
 * destroyed, then calls each remaining listener in attach order.
 */
namespace Gof {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class ASubject {
        private class ObserverRef {
            public MonoBehaviour runner;
            public IObserver listener;
            public bool needRemoved;
        }
        private List<ObserverRef> mObservers;
        protected ASubject() {
        }

        public void Attach(MonoBehaviour runner, IObserver obser) {
            if (mObservers == null)
                mObservers = new List<ObserverRef>();

            // Attaching a runner that is already registered keeps its original listener; the obser
            // argument is then ignored, and only the removal mark is cleared.
            ObserverRef data = GetData(runner);
            if (data == null) {
                data = new ObserverRef();
                data.runner = runner;
                data.listener = obser;
                mObservers.Add(data);
            }
            data.needRemoved = false;

        }

        public void Detach(MonoBehaviour runner) {
            ObserverRef data = GetData(runner);
            if (data == null)
                return;
            // Removal is deferred to the next NotifyChanged. A runner detached during a
            // notification is still called later in that same pass if it comes after the current
            // one.
            data.needRemoved = true;
        }

        public virtual void NotifyChanged() {
            if (mObservers == null) return;
            ClearUnusedOrDestroyedListeners();
            for (int i = 0; i < mObservers.Count; i++) {
                ObserverRef data = mObservers[i];
                data.listener.OnDataChanged(this);
            }
        }

        private void ClearUnusedOrDestroyedListeners() {
            if (mObservers == null) return;
            // The loop runs backward so that RemoveAt does not shift entries that have not been
            // checked yet.
            for (int i = mObservers.Count - 1; i >= 0; i--) {
                ObserverRef data = mObservers[i];
                // Unity's overloaded equality treats a destroyed MonoBehaviour as null, so
                // listeners of destroyed objects drop out without Detach.
                if (null == data.runner){
                    mObservers.RemoveAt(i);
                    continue;
                }
                if (data.needRemoved) {
                    mObservers.RemoveAt(i);
                    continue;
                } else {
                    
                }
            }
        }

        private ObserverRef GetData(MonoBehaviour runner) {
            if (mObservers == null)
                return null;
            foreach (ObserverRef data in mObservers) {
                if (data.runner == runner) {
                    return data;
                }
            }
            return null;
        }

    }
}
