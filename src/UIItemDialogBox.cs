/*
 * Shows an item detail dialog in one of several modes: plain view, arm, unarm, use, or a smithy
 * operation. Each mode fills the two ItemCfgs panels, sets the confirm label, shows or hides the
 * destroy and sacrifice controls, and stores the callbacks that the buttons later call with the
 * described item. The described item and the callbacks stay in fields until the close handler
 * clears them. ItemCfgs reaches back through the static instance for item-name lookups, so Awake
 * must have run before any panel is refreshed.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class UIItemDialogBox : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and nulled in OnDestroy. Callers and ItemCfgs.refreshUI reach the dialog
    /// through it, so it is null before Awake and after destruction.
    /// </summary>
    public static UIItemDialogBox sInstance = null;

    /// <summary>
    /// The active state of this root is the dialog's open or closed state, and Update checks it to
    /// close the dialog on the Login scene.
    /// </summary>
    public GameObject goUIRoot;

    /// <summary>
    /// Laid out again after a panel is enabled or disabled, so the visible panels arrange without
    /// gaps.
    /// </summary>
    public UICenterGrid itemsGrid;

    //armed items
    public ItemCfgs armedItRef;

    //to be armed items
    public ItemCfgs willItRef;

    //confirm btn
    public UILabelEx txtConfirm;

    /// <summary>
    /// Laid out again after the destroy button's visibility changes in each open method.
    /// </summary>
    public UICenterGrid btnGrids;

    public UIEventListener btnClosed;
    public UIEventListener btnConfirm;

    //charge
    public UIEventListener btnSacrifice;
    //destroy
    public UIEventListener btnDestroy;

    /// <summary>
    /// Shown together with the sacrifice button, and only for equipment whose sacrifice value is
    /// above zero. Its children "expBar" and "txtExp" are looked up lazily in SetSacrificeUI.
    /// </summary>
    public GameObject uiArtifactBarRoot;

    /// <summary>
    /// The confirm button calls both mConfirmCall and mOperationCall when they are set, and the
    /// destroy button calls mDestroyCall. Each callback receives mDescItem.
    /// </summary>
    private Action<UIItemRef> mConfirmCall;
    private Action<UIItemRef> mCancelCall;
    private Action<UIItemRef> mDestroyCall;
    private Action<UIItemRef> mOperationCall;

    /// <summary>
    /// The item the dialog currently describes. It is passed to every callback and reset to null by
    /// clearDelegetes.
    /// </summary>
    private UIItemRef mDescItem;

    /// <summary>
    /// Cached on first use in SetSacrificeUI and then reused on every later open.
    /// </summary>
    private UIFilledSprite sldExp;
    private UILabel txtExp;

    void Awake()
    {
        sInstance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Hides the dialog at start so it only appears when an open method is called, then wires
        // the buttons.
        CloseDialog();
        attachButtonEvents();
    }

    void OnDestroy()
    {
        // Removes the handlers so the listeners no longer point at a destroyed dialog.
        detachButtonEvents();
        sInstance = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Hides the dialog when the Login scene is loaded. CloseDialog does not clear the stored
        // item or callbacks.
        if (goUIRoot.activeSelf && Application.loadedLevelName == "Login")
        {
            CloseDialog();
        }
    }

    public void OpenDialogWithItem(UIItemRef uiRef)
    {
        OpenDialogWithItem(uiRef, null);
    }

    /// <summary>
    /// View mode: the armed panel is hidden and the right panel shows the item with no comparison.
    /// The destroy button appears only when destroyCall is non-null.
    /// </summary>
    public void OpenDialogWithItem(UIItemRef uiRef, Action<UIItemRef> destroyCall)
    {
        mDescItem = uiRef;
        openDialog();
        armedItRef.disable();
        willItRef.refreshUI(uiRef.itRef);
        itemsGrid.Reposition();

        txtConfirm.text = Conf.LangMappingKeys.PM_OK;
        mDestroyCall = destroyCall;
        if (null != this.mDestroyCall)
        {
            this.btnDestroy.gameObject.SetActive(true);
        }
        else
        {
            this.btnDestroy.gameObject.SetActive(false);
        }
        btnGrids.Reposition();
        SetSacrificeUI(uiRef.itRef);
    }

    /// <summary>
    /// Arm mode: the left panel shows the currently armed item, or is hidden when there is none.
    /// The right panel compares the candidate against it. For example, armed Attack 10 against
    /// candidate Attack 12 shows the candidate's 12 followed by a green (+2).
    /// </summary>
    public void OpenDialogArmed(UIItemRef uiRef, Inv.Item armedIt, Action<UIItemRef> confirmCall, Action<UIItemRef> destroyCall)
    {
        mDescItem = uiRef;
        openDialog();
        if (armedIt != null)
        {
            armedItRef.refreshUI(armedIt);
        }
        else
        {
            armedItRef.disable();
        }
        // Passing armedIt as the comparison item is what produces the coloured differences. When
        // it is null, no differences are shown.
        willItRef.refreshUI(uiRef.itRef, armedIt);
        itemsGrid.Reposition();

        txtConfirm.text = Conf.LangMappingKeys.ITEM_Arm;

        mConfirmCall = confirmCall;
        mDestroyCall = destroyCall;
        this.btnDestroy.gameObject.SetActive(true);
        btnGrids.Reposition();
        SetSacrificeUI(uiRef.itRef);
    }
    /// <summary>
    /// Unarm mode: the item is shown alone with no destroy button. Confirm calls confirmCall.
    /// </summary>
    public void OpenDialogUnArmed(UIItemRef uiRef, Action<UIItemRef> confirmCall)
    {
        mDescItem = uiRef;
        openDialog();
        armedItRef.disable();
        willItRef.refreshUI(uiRef.itRef);
        itemsGrid.Reposition();

        txtConfirm.text = Conf.LangMappingKeys.ITEM_UnArm;

        mConfirmCall = confirmCall;
        this.btnDestroy.gameObject.SetActive(false);
        btnGrids.Reposition();    
        SetSacrificeUI(uiRef.itRef);
    }

    /// <summary>
    /// Use mode: the item is shown alone with the destroy button, and confirm calls confirmCall.
    /// </summary>
    public void OpenDialogUsed(UIItemRef uiRef, Action<UIItemRef> confirmCall, Action<UIItemRef> destroyCall)
    {
        mDescItem = uiRef;
        openDialog();
        armedItRef.disable();
        willItRef.refreshUI(uiRef.itRef);
        itemsGrid.Reposition();

        txtConfirm.text = Conf.LangMappingKeys.ITEM_Use;

        mConfirmCall = confirmCall;
        mDestroyCall = destroyCall;
        this.btnDestroy.gameObject.SetActive(true);
        btnGrids.Reposition();
        SetSacrificeUI(uiRef.itRef);
    }

    /// <summary>
    /// Smithy mode stores the callback in mOperationCall instead of mConfirmCall, and the caller
    /// supplies the confirm label.
    /// </summary>
    public void openDialogSmithyOperation(UIItemRef uiRef, Action<UIItemRef> confirmCall, string txt)
    {
        mDescItem = uiRef;
        openDialog();
        armedItRef.disable();
        willItRef.refreshUI(uiRef.itRef);
        itemsGrid.Reposition();

        txtConfirm.text = txt;

        mOperationCall = confirmCall;
        this.btnDestroy.gameObject.SetActive(false);
        btnGrids.Reposition();
        SetSacrificeUI(uiRef.itRef);
    }

    /// <summary>
    /// Only hides the root. The item and callbacks are cleared by onClosedClick, not here.
    /// </summary>
    public void CloseDialog()
    {
        goUIRoot.SetActive(false);
    }



    #region private functions
    private void openDialog()
    {
        goUIRoot.SetActive(true);
    }

    private void attachButtonEvents()
    {
        // Plain assignment replaces any handler already on each listener, so a repeated call does
        // not stack handlers.
        btnClosed.onClick = onClosedClick;
        btnConfirm.onClick = onConfirmClick;
        btnSacrifice.onClick = onSacrificeClick;
        btnDestroy.onClick = onDestroyClick;
    }

    private void detachButtonEvents()
    {
        btnClosed.onClick = null;
        btnConfirm.onClick = null;
        btnSacrifice.onClick = null;
        btnDestroy.onClick = null;
    }

    /// <summary>
    /// Hides the dialog and drops the described item and all callbacks, so a later confirm or
    /// destroy cannot reach stale targets.
    /// </summary>
    private void onClosedClick(GameObject go)
    {
        CloseDialog();

        clearDelegetes();
    }

    /// <summary>
    /// A consumable with more than one in its stack keeps the dialog open after confirming, so it
    /// can be used again. With a stack of 3 the dialog stays open; with a stack of 1 it closes and
    /// clears its state. The stack is read before the callbacks run.
    /// </summary>
    private void onConfirmClick(GameObject go)
    {
        bool canClosed = true;
        if(null != this.mDescItem && this.mDescItem.itRef.stack > 1 && this.mDescItem.itRef.ItCf is Conf.ConsumableConf)
        {
            canClosed = false;
        }

        if (mConfirmCall != null)
        {
            // Both callbacks run in this order when both are set, each with the same item.
            mConfirmCall(mDescItem);
        }

        if (mOperationCall != null)
        {
            mOperationCall(mDescItem);
        }

        if(canClosed)
        {
            onClosedClick(null);
        }
        else
        {
            // Instead of closing, the right panel is redrawn from the same item reference without
            // a comparison item, and exNum 1 is handed to UIItemRef.refresh.
            this.willItRef.refreshUI(this.mDescItem.itRef, null, 1);
        }
    }

    /// <summary>
    /// Opens the sacrifice screen for the described item when there is one, then closes the dialog
    /// and clears its state in either case.
    /// </summary>
    private void onSacrificeClick(GameObject go)
    {
        if(null != this.mDescItem && null != this.mDescItem.itRef)
        {
            CocUI.UISacrifice.Open(this.mDescItem.itRef);
        }
        onClosedClick(null);
    }

    /// <summary>
    /// Hides the dialog and calls the destroy callback. Only mConfirmCall is cleared afterwards;
    /// the item and the other callbacks stay until the next open or close.
    /// </summary>
    private void onDestroyClick(GameObject go)
    {
        CloseDialog();

        if (mDestroyCall != null)
        {
            mDestroyCall(mDescItem);
            mConfirmCall = null;
        }
    }

    private void onCancelClick(GameObject go)
    {
        CloseDialog();

        if (mCancelCall != null)
        {
            mCancelCall(mDescItem);
            mCancelCall = null;
        }
    }

    /// <summary>
    /// Resets every piece of per-open state. Only onClosedClick calls it, through the close,
    /// confirm and sacrifice paths.
    /// </summary>
    private void clearDelegetes()
    {
        mDescItem = null;
        mConfirmCall = null;
        mDestroyCall = null;
        mOperationCall = null;
        mCancelCall = null;
    }

    /// <summary>
    /// Item name lookup chain: an item resolves through its config, a code resolves through
    /// ItemConfManager, and a config resolves through WOEUtility.GetItemName. ItemCfgs calls these
    /// overloads through sInstance.
    /// </summary>
    private string GetItemName(Inv.Item itRef)
    {
        return this.GetItemName(itRef.ItCf);
    }

    private string GetItemName(string item_code)
    {
        ItemConfig itCf = Conf.ItemConfManager.Instance.getItemConfig(item_code);
        return this.GetItemName(itCf);
    }

    private string GetItemName(ItemConfig itCf)
    {
        string itemName = string.Empty;
        itemName = WOEUtility.GetItemName(itCf);
        return itemName;
    }
    

    /// <summary>
    /// Shows the sacrifice button and the artifact bar only for EquipmentConf items with sacrifice
    /// above zero. Non-equipment or null items keep -1 and hide both. The bar's fill is exp divided
    /// by upgrade_exp: exp 30 with upgrade_exp 120 gives 0.25 and the text "30/120".
    /// </summary>
    private void SetSacrificeUI(Inv.Item it)
    {
        int sacrifice = -1;
        if (null != it && it.ItCf is Conf.EquipmentConf)
        {
            sacrifice = (it.ItCf as Conf.EquipmentConf).sacrifice;
        }
        bool result = sacrifice > 0 ? true : false;
        this.btnSacrifice.gameObject.SetActive(result);
        this.uiArtifactBarRoot.SetActive(result);
            
        if (result)
        {
            if(null == this.sldExp)
            {
                // The child objects are found by name once and their components are cached in the
                // fields for later opens.
                Transform expBarTf = this.uiArtifactBarRoot.transform.FindChild("expBar");
                this.sldExp = expBarTf.GetComponent<UIFilledSprite>();
            }
            if(null == this.txtExp)
            {
                Transform txtExpTf = this.uiArtifactBarRoot.transform.FindChild("txtExp");
                this.txtExp = txtExpTf.GetComponent<UILabel>();
            }

            // The skill config is looked up by item code and current level. When it is missing,
            // the bar keeps whatever values it showed last.
            Conf.EquipmentSkillConf sCf = Conf.ItemConfManager.Instance.GetEquipmentSkillConf(it.item_code, it.level);
            if(null != sCf)
            {
                // Copying into a float first makes the division floating point, so 30 and 120 give
                // 0.25 rather than truncating to 0 if both are integers.
                float exp = it.exp;
                exp /= sCf.upgrade_exp;
                this.sldExp.fillAmount = exp;
                this.txtExp.text = string.Format("{0}/{1}", it.exp, sCf.upgrade_exp);
            }
        }
    }
    #endregion

    #region define class
    /// <summary>
    /// One item detail panel whose labels are assigned in the inspector. The dialog holds two of
    /// them, for the armed item and the item under consideration.
    /// </summary>
    [System.Serializable]
    public class ItemCfgs
    {
        public GameObject rootUI;

        public UIItemRef uiRef;

        public UILabel itName;

        public UILabel txtArmed;

        public UILabel txtLv;

        public UILabel txtClasses;

        public UILabel txtCategory;

        public UILabel txtEnhanceLv;

        public UILabel txtProperty;

        public UILabel txtDesc;

        public void disable()
        {
            rootUI.SetActive(false);
        }

        /// <summary>
        /// Shows the panel and binds the item to uiRef. It then writes the name, level, class,
        /// category, enhance level, properties, description and armed marker. comRef is the item to
        /// compare stats against, and exNum is passed through to uiRef.refresh.
        /// </summary>
        public void refreshUI(Inv.Item itRef, Inv.Item comRef = null, int exNum = 0)
        {
            rootUI.SetActive(true);

            Conf.EquipmentConf eCf = null;

            uiRef.itRef = itRef;

            //name
            itName.color = ItemAssets.Instance.getQualityColor(itRef.ItCf);
            // Goes through the dialog's static instance, so this needs an existing
            // UIItemDialogBox.
            string itemName = UIItemDialogBox.sInstance.GetItemName(itRef);
            itName.text = itemName;
            // Compound items append their target item's name in parentheses, giving
            // "Name(Target)".
            if (itRef.ItCf is Conf.CompoundsConf)
            {
                itemName = UIItemDialogBox.sInstance.GetItemName((itRef.ItCf as Conf.CompoundsConf).target_item_code);
                itName.text += "(" + itemName + ")";
            }

            //lv
            //classes
            eCf = itRef.ItCf as Conf.EquipmentConf;
            // Cleared here because every later writer, including setDescription, appends with +=.
            txtProperty.text = string.Empty;
            if (eCf != null)
            {
                // Equipment shows its level requirement. Class, category and enhance level come
                // from setClasses, and stats from CocUIUtility with comRef for comparison.
                txtLv.text = eCf.level_requirement.ToString();
                //classes
                setClasses(eCf, itRef.level);
                //properties
                string properties = CocUIUtility.GetEquipmentsDesc(itRef, comRef, txtProperty.color);
                txtProperty.text = properties;
            }
            else
            {
                //lv
                txtLv.text = Conf.LangMappingKeys.ITEM_None;

                //classes
                txtClasses.text = Conf.LangMappingKeys.ITEM_None;

                //category
                txtCategory.text = Conf.LangMappingKeys.ITEM_CConsumable;

                //enhance lv
                txtEnhanceLv.transform.parent.gameObject.SetActive(false);

                //properties
                if (itRef.ItCf is Conf.ConsumableConf)
                {
                    // Properties are chosen by config type. Types not matched below add nothing
                    // before the description.
                    setConsumableProperties(itRef);
                }
                else if(itRef.ItCf is Conf.GiftConf)
                {
                    this.setGiftProperties(itRef);
                }
                else if(itRef.ItCf is Conf.CoinConf)
                {
                    this.setCoinProperties(itRef);
                }
                else if(itRef.ItCf is Conf.AlchemyNewConf)
                {
                    this.setAlchemyProperties(itRef);
                }                
                else if (itRef.ItCf is Conf.EnergyConf)
                {
                    this.setEnergyProperties(itRef);
                }
            }

            //description
            setDescription(itRef);

            //armed status
            if (Inv.Item.InTheHero == itRef.place)
            {
                // The armed marker shows only for items whose place is on the hero.
                txtArmed.gameObject.SetActive(true);
            }
            else
            {
                txtArmed.gameObject.SetActive(false);
            }

            uiRef.refresh(exNum);
        }

        /// <summary>
        /// Both label arrays are indexed by (int)eCf.part and differ only at positions 6 and 7,
        /// accessory versus artifact. Artifacts with sacrifice above zero use the artifact labels.
        /// </summary>
        private void setClasses(Conf.EquipmentConf eCf, int level)
        {
            string[] categoryStr = new string[]{
                Conf.LangMappingKeys.ITEM_CFeet,   //"Feet", //CG_Feet				
                Conf.LangMappingKeys.ITEM_CChest,   //"Chest", //CG_Chest				
                Conf.LangMappingKeys.ITEM_CShield,   //"Shield", //CG_Shield		
                Conf.LangMappingKeys.ITEM_CWeapon,   //"Weapon", //CG_Weapon		
                Conf.LangMappingKeys.ITEM_CNecklace,   //"Necklace", //CG_Necklace
                Conf.LangMappingKeys.ITEM_CHead,   //"Head", //CG_Head	
                Conf.LangMappingKeys.ITEM_Accessory01,
                Conf.LangMappingKeys.ITEM_Accessory02,
                Conf.LangMappingKeys.ITEM_All,
            };
            string[] categoryStrA = new string[]{
                Conf.LangMappingKeys.ITEM_CFeet,   //"Feet", //CG_Feet				
                Conf.LangMappingKeys.ITEM_CChest,   //"Chest", //CG_Chest				
                Conf.LangMappingKeys.ITEM_CShield,   //"Shield", //CG_Shield		
                Conf.LangMappingKeys.ITEM_CWeapon,   //"Weapon", //CG_Weapon		
                Conf.LangMappingKeys.ITEM_CNecklace,   //"Necklace", //CG_Necklace
                Conf.LangMappingKeys.ITEM_CHead,   //"Head", //CG_Head	
                Conf.LangMappingKeys.ITEM_Artifact01,
                Conf.LangMappingKeys.ITEM_Artifact02,
                Conf.LangMappingKeys.ITEM_All,
            };

            // Non-artifact equipment leaves the class text empty.
            string itClass = string.Empty;
            string[] arrCategoryStr = categoryStr;            
            if(eCf is Conf.ArtifactConf)
            {
                Conf.ArtifactConf aCf = eCf as Conf.ArtifactConf;
                if(WOEObjectID.HID_Mercenary == aCf.hero)
                {
                    // A mercenary artifact shows the player's nickname instead of a hero name.
                    itClass = PlayerManager.instance.Player.GetNickName();
                }
                else
                {
                    // The hero id's text form, with "HID_" replaced by "HM_", is used as a
                    // language key, so HID_X looks up HM_X.
                    itClass = Conf.LangMappingKeys.GetString(aCf.hero.ToString().Replace("HID_", "HM_"));
                }

                if(aCf.sacrifice > 0)
                {
                    arrCategoryStr = categoryStrA;
                }
            }
            txtClasses.text = itClass;
            //category
            txtCategory.text = arrCategoryStr[(int)eCf.part];

            //enhance lv
            txtEnhanceLv.transform.parent.gameObject.SetActive(true);
            int quality_max_level = 0;
            Conf.NewQualityConf qCf = Conf.ItemConfManager.Instance.GetQualityConf(eCf.quality, eCf.is_artifact);
            if(null != qCf)
            {
                quality_max_level = qCf.max_level;
            }
            // Shown as current level over the quality's max level, for example "3/10". The max is
            // 0 when no quality config is found.
            txtEnhanceLv.text = level + "/" + quality_max_level;
        }

        private void setEquipmentProperties(Inv.Item eItRef, Inv.Item comItRef = null)
        {
            if (comItRef != null)
            {
                setTextProperties(eItRef.Benefits, comItRef.Benefits);
            }
            else
            {
                setTextProperties(eItRef.Benefits);
            }


            if (!eItRef.IsValid)
            {
                string red = NGUITools.EncodeColor(Color.red);
                this.txtProperty.text += "\n[-][" + red + "]" + Conf.LangMappingKeys.ITEM_InvalidItem + "[-]";
            }
        }

        /// <summary>
        /// Consumables list their effects through the BenefitConfig overload, with no comparison.
        /// </summary>
        private void setConsumableProperties(Inv.Item cItRef, Inv.Item comItRef = null)
        {
            Conf.ConsumableConf cCf = null;
            cCf = cItRef.ItCf as Conf.ConsumableConf;
            if (cCf == null) return;

            setTextProperties(cCf.Effects);
        }

        private void setGiftProperties(Inv.Item itRef)
        {
            Conf.GiftConf cCf = null;
            cCf = itRef.ItCf as Conf.GiftConf;
            if (cCf == null) return;

            // Gift, coin and energy items append the language string keyed "ITEM_INTRO_" plus the
            // item code.
            this.txtProperty.text += Conf.LangMappingKeys.GetString("ITEM_INTRO_" + itRef.item_code);
        }

        private void setCoinProperties(Inv.Item itRef)
        {
            Conf.CoinConf cCf = null;
            cCf = itRef.ItCf as Conf.CoinConf;
            if (cCf == null) return;

            this.txtProperty.text += Conf.LangMappingKeys.GetString("ITEM_INTRO_" + itRef.item_code);
        }

        private void setAlchemyProperties(Inv.Item itRef)
        {
            Conf.AlchemyNewConf cCf = null;
            cCf = itRef.ItCf as Conf.AlchemyNewConf;
            if (cCf == null) return;

            // recoverTime is converted to whole minutes by integer division: 150 gives 2. The
            // minutes fill the intro string's first placeholder.
            int minute = cCf.recoverTime / 60;
            this.txtProperty.text += string.Format(Conf.LangMappingKeys.GetString("ITEM_INTRO_" + itRef.item_code), minute);
        }

        private void setEnergyProperties(Inv.Item itRef)
        {
            Conf.EnergyConf cCf = null;
            cCf = itRef.ItCf as Conf.EnergyConf;
            if (cCf == null) return;

            this.txtProperty.text += Conf.LangMappingKeys.GetString("ITEM_INTRO_" + itRef.item_code);
        }

        /// <summary>
        /// Each attribute label serves as a format string: {0} gets the white colour tag, {1} "+",
        /// and {2} the value. The label is picked by (int)benefit.att from this seven-entry array.
        /// With a before list, a positive difference adds a green (+d) and a negative one a red
        /// (-|d|); equal values add nothing.
        /// </summary>
        private void setTextProperties(List<BenefitConfig> benefits, List<BenefitConfig> beforeBenefits = null)
        {
            int i = 0;
            float diffVal = 0;
            string[] attsStr = new string[]{               
                Conf.LangMappingKeys.ITEM_HP, //A_HP	
                Conf.LangMappingKeys.ITEM_Attack, //A_ATK		
                Conf.LangMappingKeys.ITEM_Defense, //A_DEF	
                Conf.LangMappingKeys.ITEM_Speed, //A_SPD	
                Conf.LangMappingKeys.ITEM_Skill, //A_MANA			
                Conf.LangMappingKeys.ITEM_Exp, //ADD_EXP	
                Conf.LangMappingKeys.ITEM_Exp, //A_HO
            };

            string yellowColor = NGUITools.EncodeColor(Color.yellow);
            string attColor = NGUITools.EncodeColor(Color.white);
            string decreaseColor = NGUITools.EncodeColor(Color.red);
            string increaseColor = NGUITools.EncodeColor(Color.green);

            string attAndValue = string.Empty;
            BenefitConfig benefit = null;
            // The yellow default is replaced by the label's own colour, which is reopened after
            // each line's newline.
            yellowColor = NGUITools.EncodeColor(txtProperty.color);
            for (i = 0; i < benefits.Count; i++)
            {
                //add the attribute name
                benefit = benefits[i];
                attAndValue = string.Format(attsStr[(int)benefit.att], attColor, "+", benefit.val);

                //current value and before current value has difference
                if (beforeBenefits != null)
                {
                    // An attribute missing from the before list counts as 0, so the whole value
                    // shows as an increase.
                    diffVal = benefit.val - getBenefitVal(benefit.att, beforeBenefits);
                    if (diffVal > 0)
                    {
                        attAndValue += "[-][" + increaseColor + "](" + Conf.LangMappingKeys.ITEM_SignalAdd + diffVal + ")[-]";
                    }
                    else if (diffVal < 0)
                    {
                        diffVal = Mathf.Abs(diffVal);
                        attAndValue += "[-][" + decreaseColor + "](" + Conf.LangMappingKeys.ITEM_SignalSubtract + diffVal + ")[-]";
                    }
                }

                attAndValue += "\n[" + yellowColor + "]";
                txtProperty.text += attAndValue;
            }
        }

        /// <summary>
        /// Same rendering as the BenefitConfig overload, for item benefits, with a six-entry
        /// attribute label array.
        /// </summary>
        private void setTextProperties(List<Inv.Item.Benefit> benefits, List<Inv.Item.Benefit> beforeBenefits = null)
        {
            int i = 0;
            float diffVal = 0;
            string[] attsStr = {               
                Conf.LangMappingKeys.ITEM_HP, //A_HP	
                Conf.LangMappingKeys.ITEM_Attack, //A_ATK		
                Conf.LangMappingKeys.ITEM_Defense, //A_DEF	
                Conf.LangMappingKeys.ITEM_Speed, //A_SPD	
                Conf.LangMappingKeys.ITEM_Skill, //A_MANA			
                Conf.LangMappingKeys.ITEM_Exp, //ADD_EXP					
            };

            string yellowColor = NGUITools.EncodeColor(Color.yellow);
            string attColor = NGUITools.EncodeColor(Color.white);
            string decreaseColor = NGUITools.EncodeColor(Color.red);
            string increaseColor = NGUITools.EncodeColor(Color.green);

            string attAndValue = string.Empty;
            Inv.Item.Benefit benefit = null;
            yellowColor = NGUITools.EncodeColor(txtProperty.color);
            for (i = 0; i < benefits.Count; i++)
            {
                //add the attribute name
                benefit = benefits[i];
                attAndValue = string.Format(attsStr[(int)benefit.att], attColor, "+", benefit.val);

                //current value and before current value has difference
                if (beforeBenefits != null)
                {
                    diffVal = benefit.val - getBenefitVal(benefit.att, beforeBenefits);
                    if (diffVal > 0)
                    {
                        attAndValue += "[-][" + increaseColor + "](" + Conf.LangMappingKeys.ITEM_SignalAdd + diffVal + ")[-]";
                    }
                    else if (diffVal < 0)
                    {
                        diffVal = Mathf.Abs(diffVal);
                        attAndValue += "[-][" + decreaseColor + "](" + Conf.LangMappingKeys.ITEM_SignalSubtract + diffVal + ")[-]";
                    }
                }

                attAndValue += "\n[" + yellowColor + "]";
                txtProperty.text += attAndValue;
            }
        }

        /// <summary>
        /// Adds a newline separator when properties already exist. Consumables, decomposition and
        /// compound items get fixed texts, and red packets append their desc as it stands.
        /// Otherwise desc is looked up as a language key, falling back to "ITEM_Info_" plus the
        /// item code, and nothing is appended when both are empty.
        /// </summary>
        private void setDescription(Inv.Item itRef)
        {
            if (!string.IsNullOrEmpty(txtProperty.text))
            {
                txtProperty.text += "\n";
            }

            if (itRef.ItCf is Conf.ConsumableConf)
            {
                txtProperty.text += Conf.LangMappingKeys.ITEM_BrandDesc + "\n";
            }
            else if (itRef.ItCf is Conf.DecompositionConf)
            {
                txtProperty.text += Conf.LangMappingKeys.ITEM_IronDesc + "\n";
            }
            else if (itRef.ItCf is Conf.CompoundsConf)
            {
                txtProperty.text += Conf.LangMappingKeys.ITEM_CompoundDesc + "\n";
            }
            else if(itRef.ItCf is Conf.RedPacketConf)
            {
                txtProperty.text += itRef.ItCf.desc;
            }
            else
            {
                string itDesc = Conf.LangMappingKeys.GetString(itRef.ItCf.desc);
                if (string.IsNullOrEmpty(itDesc))
                {
                    itDesc = Conf.LangMappingKeys.GetString("ITEM_Info_" + itRef.item_code);
                }

                if (!string.IsNullOrEmpty(itDesc))
                {
                    txtProperty.text += itDesc;
                }
            }
        }

        /// <summary>
        /// Returns the first matching attribute's value, or 0 when the list has none. The
        /// BenefitConfig overload below works the same way.
        /// </summary>
        private float getBenefitVal(EConfig.Attrs att, List<Inv.Item.Benefit> srcArr)
        {
            float retVal = 0;
            foreach (Inv.Item.Benefit benefit in srcArr)
            {
                if (benefit.att == att)
                {
                    retVal = benefit.val;
                    break;
                }
            }
            return retVal;
        }

        private float getBenefitVal(EConfig.Attrs att, List<BenefitConfig> srcArr)
        {
            float retVal = 0;
            foreach (BenefitConfig benefit in srcArr)
            {
                if (benefit.att == att)
                {
                    retVal = benefit.val;
                    break;
                }
            }
            return retVal;
        }
    }//end ItemCfgs
    #endregion
}
