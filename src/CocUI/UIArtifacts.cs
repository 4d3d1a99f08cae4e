/*
 * Looks up the UICell components under this object once, caches them on first access, and passes
 * one WOEObjectID to each cached cell in turn.
 */
using UnityEngine;
using Conf;

namespace CocUI
{
    public class UIArtifacts : MonoBehaviour
    {
        UICell[] mCells = null;
        public UICell[] Cells
        {
            get{
                if (mCells == null)
                {
                    mCells = GetComponentsInChildren<UICell>();
                }

                return mCells;
            }
        }

        public void SetCellSketches(WOEObjectID hid)
        {
            for (int i = 0; i < Cells.Length; ++i )
            {
                Cells[i].SetCellSketch(hid);
            }
        }
    } 
}
