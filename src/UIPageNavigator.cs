using System;
using UnityEngine;

/// <summary>
/// Pages through a list: previous and next buttons and a "page/pages" label; a page change is told
/// through onPageChanged with the new page, counted from 0.
/// </summary>
public class UIPageNavigator : MonoBehaviour
{
    public UILabel txtPage;
    public GameObject btnPrev;
    public GameObject btnNext;

    public Action<int> onPageChanged;

    private int mCurPage = 0;
    private int mPageCount = 1;

    public void initPage(int curPage, int pageCount)
    {
        mPageCount = Mathf.Max(pageCount, 1);
        mCurPage = Mathf.Clamp(curPage, 0, mPageCount - 1);
        refreshUI();
    }

    public void refreshUI()
    {
        if (null != txtPage)
            txtPage.text = (mCurPage + 1) + "/" + mPageCount;
        if (null != btnPrev)
            btnPrev.SetActive(mCurPage > 0);
        if (null != btnNext)
            btnNext.SetActive(mCurPage < mPageCount - 1);
    }

    void OnPrevClick()
    {
        changePage(mCurPage - 1);
    }

    void OnNextClick()
    {
        changePage(mCurPage + 1);
    }

    private void changePage(int page)
    {
        if (page < 0 || page >= mPageCount || page == mCurPage)
            return;
        mCurPage = page;
        refreshUI();
        if (null != onPageChanged)
            onPageChanged(mCurPage);
    }
}
