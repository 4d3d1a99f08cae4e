/*
 * Drives an item action popup from a single static instance. Both open methods first go through
 * open, which hides every button, shows the popup and records the item. openPopDialog then shows
 * Armed for equipment and Use for anything else. openUnarmedDialog shows Unarmed. A null item
 * hides the popup instead.
 */
using UnityEngine;
using Inv;
using Conf;

public class UIItemUsedTester : MonoBehaviour
{

    public static UIItemUsedTester sInstance = null;
    public GameObject goPopsRoot;
    public UIButton btnArmed;
    public UIButton btnUnarmed;
    public UIButton btnUse;

    private UIItemRef mSelBagRef;

    void Awake()
    {
        sInstance = this;
    }

    // Use this for initialization
    void Start()
    {

        // The popup starts hidden, with no buttons showing.
        this.hideButtons();
        this.goPopsRoot.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void openPopDialog(UIItemRef uiRef)
    {
        bool opened = this.open(uiRef);
        if (opened == false)
        {
            return;
        }

        // Equipment configs get the Armed button, and every other config gets Use.
        if (this.mSelBagRef.itRef.ItCf is EquipmentConf)
        {

            this.btnArmed.gameObject.SetActive(true);
        }
        else
        {
            this.btnUse.gameObject.SetActive(true);
        }
    }

    public void openUnarmedDialog(UIItemRef uiRef)
    {
        bool opened = this.open(uiRef);
        if (opened == false)
        {
            return;
        }
        if (null != uiRef)
        {
            this.btnUnarmed.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides all buttons before any one is shown, so only one action is visible at a time.
    /// </summary>
    bool open(UIItemRef uiRef)
    {
        if (null == uiRef)
        {
            this.goPopsRoot.SetActive(false);
            this.hideButtons();
            return false;
        }

        this.goPopsRoot.SetActive(true);
        this.hideButtons();
        this.mSelBagRef = uiRef;
        return true;
    }

    void hideButtons()
    {
        this.btnArmed.gameObject.SetActive(false);
        this.btnUnarmed.gameObject.SetActive(false);
        this.btnUse.gameObject.SetActive(false);
    }

}
