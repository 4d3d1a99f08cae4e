/*
 * Animates a row of menu buttons that fan out sideways from a shared origin and fold back, and
 * mirrors the SP_Menu sprite to show which way the next click goes. Clicks are ignored while the
 * staggered coroutines run; the last one to finish accepts clicks again and flips the sprite.
 * Start registers closeMenuList with the common UI, so selecting elsewhere folds an open menu.
 * Opening the menu first cancels any selected or moved buildings and restores their map graph.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuScrollView : MonoBehaviour {

    public List<GameObject> MenuList;
    public GameObject MenuBG;
    public UISprite SP_Menu;

    /// <summary>
    /// True while the row is folded, so the next accepted click expands it.
    /// </summary>
    private bool isShow;
    /// <summary>
    /// False from an accepted click until the last stagger coroutine ends; clicks in that window
    /// are dropped.
    /// </summary>
    private bool isMoveOver;

    void Start()
    {
        foreach (var menu in MenuList)
        {
            menu.transform.localPosition = Vector3.zero;
            menu.SetActive(false);
        }
        MenuBG.SetActive(false);
        // Mirrors the sprite once at start; every finished show or hide flips it again, so its
        // facing tracks the state.
        OverTurnBtn();
        isShow = true;
        isMoveOver = true;
        CocGameManager.instance.commomUI.onSelectCommon = closeMenuList;
    }

    void OnClickMenu()
    {
        CocGameManager.instance.commomUI.IsSelect();
        if (isMoveOver)
        {
            if (isShow)
            {
                GameObject build = WOECamera.instance.buildSceneManager.Selected;
                if (build != null)
                {
                    WOECamera.instance.buildSceneManager.CancelBuild();
                    WOEBuilding bd = build.GetComponent<WOEBuilding>();
                    if (bd != null && bd.operateState == WOEBuilding.OperateState.Moved)
                    {
                        build.SendMessage("CancelMove");
                        MapManager.instance.UpdateGraph(bd, bd.OldBuildingRect, true);
                    }

                    WOECamera.instance.buildSceneManager.SendMessage("UnSelect");
                }

                List<WOEBuilding> vlist = WOECamera.instance.buildSceneManager.selectVolList;
                if (vlist != null)
                {
                    foreach (WOEBuilding bd in vlist)
                    {
                        bd.SendMessage("CancelMove");
                        MapManager.instance.UpdateGraph(bd, bd.OldBuildingRect, true);
                    }
                }

                for (int i = 0; i < MenuList.Count; i++)
                {
                    StartCoroutine(ShowPart(i));
                }
            }
            else
            {
                for (int i = MenuList.Count - 1; i >= 0; i--)
                {
                    StartCoroutine(HidePart(i));
                }
            }
            isShow = !isShow;
            isMoveOver = false;
        }
    }

    IEnumerator ShowPart(int index)
    {
        yield return new WaitForSeconds(0.02f * index);
        GameObject part = MenuList[index];
        part.SetActive(true);
        Vector3 pos = part.transform.localPosition;
        // Items sit one collider width plus 10 units apart; with a width of 80, index 2 lands at x
        // = 2*80 + 2*10 = 180.
        pos.x = index * (part.GetComponent<Collider>() as BoxCollider).size.x + 10 * index;
        part.transform.localPosition = pos;
        if (index == MenuList.Count - 1)
        {
            isMoveOver = true;
            OverTurnBtn();
        }
    }

    IEnumerator HidePart(int index)
    {
        // Delays run in reverse, so the last item hides first and index 0 hides last and ends the
        // animation.
        yield return new WaitForSeconds(0.02f * (MenuList.Count - 1 - index));
        GameObject part = MenuList[index];
        part.SetActive(false);
        part.transform.localPosition = Vector3.zero;
        if (index == 0)
        {
            isMoveOver = true;
            OverTurnBtn();
        }
    }

    void OverTurnBtn()
    {
        Vector3 scale = SP_Menu.transform.localScale;
        scale.x = -1 * scale.x;
        SP_Menu.transform.localScale = scale;
    }

    void closeMenuList()
    {
        // Only an expanded menu is folded, through the normal click path.
        if (!isShow)
        {
            OnClickMenu();
        }
    }
}
