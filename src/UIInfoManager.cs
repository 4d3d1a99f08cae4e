/*
 * Shows a popup with details for one inventory item and offers the actions that fit it. open
 * chooses one of four serializable panel configs by the runtime type of the item's config, turns
 * on the matching action buttons, and has that panel fill in its sprite, name and text. Each panel
 * subclass calls the base refreshUI first and then appends a type label and the description. The
 * arm, unarm and use buttons pass the remembered UIItemRef to UIHerosAndBags and then close the
 * popup, which hides every panel and button. Start wires the buttons and hides everything, so it
 * has to run before open is called.
 */
using System;
using UnityEngine;
using Inv;
using Conf;

public class UIInfoManager : MonoBehaviour
{
    [Serializable]
    public class ItemInfoCf
    {
        [HideInInspector]
        public Item itRef;
        [HideInInspector]
        public ItemConfig itCf;

        public GameObject rootUi;
        public UISprite spriteItem;
        public UILabel txtName;
        public UILabel txtInfo;

        public virtual void refreshUI()
        {
            // itCf is looked up again from itRef.item_code on each refresh, so itRef must be
            // assigned before this is called, as open does.
            itCf = ItemConfManager.Instance.getItemConfig(itRef.item_code);
            txtName.color = ItemAssets.Instance.getQualityColor(itCf);
            txtName.text = itCf.name;
            spriteItem.spriteName = itCf.sprite;

            // Plain assignment replaces any earlier text, and the subclasses append their lines
            // after this base text.
            txtInfo.text = "Lv==>" + itRef.level + "\n";
        }
    }
    [Serializable]
    public class EquipmentInfoCf : ItemInfoCf
    {
        public override void refreshUI()
        {
            base.refreshUI();

            txtInfo.text += "Equipment==>" + itCf.desc;
        }
    }
    [Serializable]
    public class ConsumableInfoCf : ItemInfoCf
    {
        public override void refreshUI()
        {
            base.refreshUI();

            txtInfo.text += "Consumable==>"+itCf.desc;
        }
    }
    [Serializable]
    public class DecomposerInfoCf : ItemInfoCf
    {
        public override void refreshUI()
        {
            base.refreshUI();

            txtInfo.text += "Decomposer==>" + itCf.desc;
        }
    }

    [Serializable]
    public class PlansInfoCf : ItemInfoCf
    {
        public override void refreshUI()
        {
            base.refreshUI();

            txtInfo.text += "Plans==>" + itCf.desc;
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no instance is alive.
    /// </summary>
    public static UIInfoManager sInstance = null;

    public UIEventListener btnClose;
    public UIEventListener btnArm;
    public UIEventListener btnUnarm;
    public UIEventListener btnUse;

    public GameObject rootInfos;
    public EquipmentInfoCf equipmentCf;
    public ConsumableInfoCf consumableCf;
    public PlansInfoCf plansCf;
    public DecomposerInfoCf decomposerCf;

    /// <summary>
    /// Only the public open(UIItemRef) sets this. The arm, unarm and use handlers pass it on, so
    /// opening through open(Item) alone would leave them with a stale or null ref.
    /// </summary>
    UIItemRef  uiSelectedRef;
    ItemDataManager mDataMgr;

    void Awake()
    { sInstance = this; }

    void Start()
    {
        mDataMgr = ItemDataManager.Instance;
        attachButtonEvents();

        // Hides the root and every panel and button, so the popup starts hidden.
        closed();
    }

    void OnDestroy()
    {
        detachButtonEvents();

        sInstance = null;
    }

    public void open(UIItemRef uiRef)
    {
        uiSelectedRef = uiRef;
        open(uiRef.itRef);
    }
    /// <summary>
    /// The order of type tests matters. The last branch matches any remaining config that is an
    /// ItemConfig, so more specific config types have to be tested before it. EnergyConf reuses the
    /// consumable panel. Equipment gets unarm when it sits in an EquipmentSlot, arm when it is
    /// Stored, and no button otherwise.
    /// </summary>
    void open(Item itRef)
    {
        ItemInfoCf cf = null;
        rootInfos.SetActive(true);
        if (itRef.ItCf is EquipmentConf) {
            cf = equipmentCf;
            if (itRef.place == Inv.Item.Type.EquipmentSlot)
            { btnUnarm.gameObject.SetActive(true); }
            else if (itRef.place == Inv.Item.Type.Stored)
            { btnArm.gameObject.SetActive(true); }
        }
        else if (itRef.ItCf is ConsumableConf) {
            cf = consumableCf;
            btnUse.gameObject.SetActive(true);
        }
        else if (itRef.ItCf is EnergyConf) {
            cf = consumableCf;
            btnUse.gameObject.SetActive(true);
        }
        else if (itRef.ItCf is CompoundsConf) {
            cf = plansCf;
            btnUse.gameObject.SetActive(true);
        }
        else if (itRef.ItCf is ItemConfig) {
            cf = decomposerCf;
            btnUse.gameObject.SetActive(true);
        }

        // If no branch matched, cf stays null and only the empty root is shown.
        if (cf != null) {
            cf.rootUi.SetActive(true);
            // Assigned before refreshUI because refreshUI reads it to find the config.
            cf.itRef = itRef;
            cf.refreshUI();
        }
    }

    void closed()
    {
        rootInfos.SetActive(false);
        closeInfos();
    }
    void closeInfos()
    {
        equipmentCf.rootUi.SetActive(false);
        consumableCf.rootUi.SetActive(false);
        plansCf.rootUi.SetActive(false);
        decomposerCf.rootUi.SetActive(false);

        btnArm.gameObject.SetActive(false);
        btnUnarm.gameObject.SetActive(false);
        btnUse.gameObject.SetActive(false);
    }

    void attachButtonEvents()
    {
        // Assigning onClick replaces any earlier delegate rather than adding to it.
        // detachButtonEvents undoes this when the object is destroyed.
        btnClose.onClick = new UIEventListener.VoidDelegate(onButtonClose);
        btnArm.onClick = new UIEventListener.VoidDelegate(onButtonArm);
        btnUnarm.onClick = new UIEventListener.VoidDelegate(onButtonUnarm);
        btnUse.onClick = new UIEventListener.VoidDelegate(onButtonUse);
    }
    void detachButtonEvents()
    {
        btnClose.onClick = null;
        btnArm.onClick = null;
        btnUnarm.onClick = null;
        btnUse.onClick = null;
    }

    /// <summary>
    /// These handlers always close after forwarding, so one action per opening.
    /// </summary>
    void onButtonArm(GameObject go)
    {
        UIHerosAndBags.sInstance.itemArmed(uiSelectedRef);
        closed();
    }
    void onButtonUnarm(GameObject go)
    {
        UIHerosAndBags.sInstance.itemUnarmed(uiSelectedRef);
        closed();
    }
    void onButtonUse(GameObject go)
    {
        UIHerosAndBags.sInstance.itemUsed(uiSelectedRef);
        closed();
    }
    void onButtonClose(GameObject go)
    { closed(); }
}
