using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DalsaVan
{
    /// <summary>
    /// A scrolling list of rows made from one ScrollItem prefab, one row a data item, top down; the
    /// rows are kept and reused when new data comes.
    /// </summary>
    public class InfiniteScrollView : MonoBehaviour
    {
        /// <summary>Where the rows go; this object when empty.</summary>
        public Transform content;

        public float itemHeight = 100f;

        private List<ScrollItem> mItems = new List<ScrollItem>();
        private ScrollItem mPrefab;

        public void InitData<T>(List<T> data, ScrollItem prefab, Action<ScrollItem> onCreated = null)
        {
            Transform root = null != content ? content : transform;
            if (mPrefab != prefab)
            {
                foreach (ScrollItem it in mItems)
                {
                    GameObject.Destroy(it.gameObject);
                }
                mItems.Clear();
                mPrefab = prefab;
            }

            int count = null == data ? 0 : data.Count;
            for (int i = 0; i < count; i++)
            {
                ScrollItem item = null;
                if (i < mItems.Count)
                {
                    item = mItems[i];
                }
                else
                {
                    item = UnityEngine.Object.Instantiate(prefab) as ScrollItem;
                    item.transform.parent = root;
                    item.transform.localScale = Vector3.one;
                    mItems.Add(item);
                    if (null != onCreated)
                    {
                        onCreated(item);
                    }
                }
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(0f, -i * itemHeight, 0f);
                item.Init(data[i], i);
            }
            for (int i = count; i < mItems.Count; i++)
            {
                mItems[i].gameObject.SetActive(false);
            }

            UIDraggablePanel panel = GetComponent<UIDraggablePanel>();
            if (null != panel)
            {
                panel.ResetPosition();
            }
        }
    }
}
