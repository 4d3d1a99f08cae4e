/*
 * Edits the troop list of the selected castle through a grid of DebugSoldierCard rows. OnClickGet
 * rebuilds the rows from the castle's list, OnClickAdd and OnClickRemove change the rows, and
 * OnClickOK copies every row back into armyList. OnClickGet points armyList at the castle's own
 * list, so changes from OnClickOK and Clear reach the castle only after OnClickGet has run; before
 * that they go to this component's own list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DebugSoldierMain : MonoBehaviour
{
    public GameObject card;
    public UIGrid grid;
    public UILabel soldierInfo;
    private List<DebugSoldierCard> cardList = new List<DebugSoldierCard>();
    private List<ArmyData> armyList = new List<ArmyData>();

    void Start()
    {
        cardList.Clear();
    }

    void OnDestroy()
    {}

    void Update()
    {
    }

    void OnClickGet()
    {
        RemoveAll();

        // This needs a current selection that carries a WOEObject, and the id is looked up again
        // so that only an EmpireCastle passes the cast.
        int empireCastleUmId = WOECamera.instance.activeSceneManager.Selected.GetComponent<WOEObject>().uID;
        EmpireCastle castle = WOECamera.instance.activeSceneManager.GetObjectFromID(empireCastleUmId, false) as EmpireCastle;
        if (castle != null)
        {
            // This shares the castle's list rather than copying it.
            armyList = castle.militaryList;
            for (int i = 0; i < armyList.Count; ++i)
            {
                GameObject clone = Object.Instantiate(card) as GameObject;
                clone.transform.parent = grid.transform;
                cardList.Add(clone.GetComponent<DebugSoldierCard>());
                clone.GetComponent<DebugSoldierCard>().InitDebugSoldierCard(this, armyList[i].avatar_id, armyList[i].num, (int)armyList[i].level);
                grid.repositionNow = true;
            }
            soldierInfo.text = castle.curHoursed + "/" + castle.housingSpace;
        }
        else
        {
            soldierInfo.text = "Empty";
        }
    }

    void OnClickOK()
    {
        int empireCastleUmId = WOECamera.instance.activeSceneManager.Selected.GetComponent<WOEObject>().uID;
        EmpireCastle castle = WOECamera.instance.activeSceneManager.GetObjectFromID(empireCastleUmId, false) as EmpireCastle;
        if (castle != null)
        {
            // Rows are collected first, then armyList is cleared and refilled in place, so the
            // list object and any castle sharing it stay the same.
            List<ArmyData> tempList = new List<ArmyData>();
            for (int i = 0; i < cardList.Count; ++i)
            {
                ArmyData army = new ArmyData();
                army.avatar_id = cardList[i].SoldierType;
                army.num = cardList[i].SoldierNum;
                army.level = cardList[i].SoldierLevel;

                tempList.Add(army);
            }
            armyList.Clear();
            for (int i = 0; i < tempList.Count; ++i)
            {
                armyList.Add(tempList[i]);
            }

            int num = 1;
            soldierInfo.text = num + "/" + castle.housingSpace;
        }
    }

    void OnClickAdd()
    {
        GameObject clone = Object.Instantiate(card) as GameObject;
        clone.transform.parent = grid.transform;
        cardList.Add(clone.GetComponent<DebugSoldierCard>());
        clone.GetComponent<DebugSoldierCard>().InitDebugSoldierCard(this);
        grid.repositionNow = true;
    }

    public void OnClickRemove(GameObject removeCard)
    {
        cardList.Remove(removeCard.GetComponent<DebugSoldierCard>());
        Destroy(removeCard);

        // Destroy takes effect at the end of the frame, so the grid is laid out again 0.3 seconds
        // later, once the removed row is gone.
        StartCoroutine(WaitAndPrint());
    }

    private IEnumerator WaitAndPrint()
    {
        yield return new WaitForSeconds(0.3f);
        grid.repositionNow = true;
    }

    private void RemoveAll()
    {
        for (int i = 0; i < cardList.Count; ++i)
        {
            Destroy(cardList[i].gameObject);
        }
        cardList.Clear();
    }

    public void Clear()
    {
        RemoveAll();
        armyList.Clear();
    }
}
