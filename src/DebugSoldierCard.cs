/*
 * One editable row of a debug troop list. It holds a soldier type, count and level, mirrors them
 * into a popup and two text inputs, and updates them from the inputs' callbacks; removal is passed
 * to the owning DebugSoldierMain.
 */
using UnityEngine;

public class DebugSoldierCard : MonoBehaviour
{
    public UIPopupList soldierList;
    public UIInput lblNum;
    public UIInput lblLevel;

    private DebugSoldierMain mMainScript;

    public int SoldierType;
    public int SoldierNum;
    public int SoldierLevel;

    public void InitDebugSoldierCard(DebugSoldierMain mainScript, int type = 202, int num = 1, int level = 1)
    {
        mMainScript = mainScript;

        SoldierType = type;
        SoldierNum = num;
        SoldierLevel = level;
        // Type maps to the popup by its offset from 202, so type 205 selects items[3]; type must
        // lie between 202 and 202 plus the item count minus one.
        soldierList.selection = soldierList.items[type - 202];
        lblNum.text = num.ToString();
        lblLevel.text = level.ToString();
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnSelectionChange(string select)
    {
        int index = 0;
        for (int i = 0; i < soldierList.items.Count; ++i)
        {
            if (select == soldierList.items[i])
            {
                index = i;
                break;
            }
        }
        // A selection not found in the list leaves index 0, which gives type 202.
        SoldierType = index + 202;
    }

    void OnSubmitLevel(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return;
        }
        int result;
        // Text that does not parse as an integer leaves the stored value unchanged.
        if (int.TryParse(input, out result))
        {
            SoldierLevel = result;
        }
    }

    void OnSubmitNum(string input)
    {
        if (string.IsNullOrEmpty(input))
        {
            return;
        }
        int result;
        if (int.TryParse(input, out result))
        {
            SoldierNum = result;
        }
    }

    void OnClickRemove()
    {
        mMainScript.OnClickRemove(this.gameObject);
    }
}
