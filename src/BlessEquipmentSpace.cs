/*
 * A numbered slot that holds one equipped horoscope item and, during a drag, a pending item.
 * SetMoveItem stages the dragged item and clears isEquipment. OnDrop sets isEquipment when the
 * dropped object is that staged item. EquipmentItem then swaps the staged item in and hands back
 * the one it replaced. The members are virtual so subclasses can change this flow.
 */
using UnityEngine;


public class BlessEquipmentSpace : MonoBehaviour {

    

    protected HoroscopeItem equipmentItem;
    protected HoroscopeItem moveItem;

    protected int index;
    protected bool isEquipment;
    protected bool hasItem;

	// Use this for initialization
    public void init(int i)
    {
        // Only the flags are reset; any item references already held are kept.
        index = i;
        isEquipment = false;
        hasItem = false;
    }

    public virtual void AddHoroscopeItem(HoroscopeItem item)
    {
        // hasItem always mirrors whether equipmentItem is non-null after this call.
        if (item != null)
        {
            hasItem = true;
            equipmentItem = item;
        }
        else
        {
            hasItem = false;
            equipmentItem = null;
        }
    }

    public virtual void RemoveHoroscopeItem()
    {
        if (equipmentItem == null)
            return;

        equipmentItem = null;
        hasItem = false;
    }

    // 临时装备一下
    public virtual void SetMoveItem(HoroscopeItem item)
    {
        // Staging resets isEquipment, so OnDrop has to confirm the drop again for each newly
        // staged item.
        moveItem = item;
        isEquipment = false;
    }

    public virtual HoroscopeItem EquipmentItem()
    {
        // With nothing staged, this leaves the slot unchanged and returns null. Otherwise it
        // returns the displaced item, or null if the slot was empty. isEquipment is left as it
        // was.
        HoroscopeItem returnItem = null;
        if (moveItem != null)
        {
            returnItem = equipmentItem;
            equipmentItem = moveItem;
            moveItem = null;
            hasItem = true;
        }
        return returnItem;
    }

    public virtual void OnDrop(GameObject obj)
    { 

        if(obj == moveItem.gameObject)
        {
            isEquipment = true;
        }
    }

    public virtual bool HasItem
    {
        get { return hasItem; }
    }

    public virtual bool IsEquipment
    {
        get { return isEquipment; }
    }

    public virtual HoroscopeItem GetEquipmentItem
    {
        get { return equipmentItem; }
    }

    public int Index
    {
        get { return index; }
    }


}
