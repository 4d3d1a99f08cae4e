/*
 * Fills an InfiniteScrollView on the same GameObject with 100 random Data rows, using pfbItem as
 * the item prefab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DalsaVan
{
    public class ScrollItemTest : MonoBehaviour
    {
        public ScrollItem pfbItem;

        public class Data : System.Object
        {
            public string name = string.Empty;
            public int age;
        }

        void Start()
        {
            List<Data> lst = new List<Data>();
            for (int i = 0; i < 100; i++)
            {
               Data d = new Data();
                // Random.Range with ints excludes the upper bound, so names run from player_90 to
                // player_99 and ages from 20 to 29.
                d.name = "player_" + UnityEngine.Random.Range(90, 100);
                d.age = UnityEngine.Random.Range(20, 30);
                lst.Add(d);
            }
            UIDraggablePanel pan = GetComponent<UIDraggablePanel>();
            // InfiniteScrollView must be on this GameObject, otherwise scroll is null at InitData.
            InfiniteScrollView scroll = GetComponent<InfiniteScrollView>();
            scroll.InitData(lst, pfbItem, null);
        }

        void Update()
        {

        }
    }
}
