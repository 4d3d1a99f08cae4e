using UnityEngine;

namespace DalsaVan
{
    /// <summary>
    /// One row of an InfiniteScrollView: the view of the data at an index.
    /// </summary>
    public class ScrollItem : MonoBehaviour
    {
        protected object mTgtData;
        protected int mIdx;

        public virtual void Init(object dt, int idx)
        {
            mTgtData = dt;
            mIdx = idx;
        }
    }
}
