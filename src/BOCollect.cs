/*
 * A collect button for resource collectors and vaults that turns grey while nothing is stored.
 * Init keeps the building in mCollector or mVault, shows the gold or food icon and greys it when
 * capacity is 0. Update repeats the grey check every frame so the icon follows the stored amount.
 * OnClick ignores taps while the store is empty and otherwise passes collection to the active
 * BuildSceneManager.
 */
using UnityEngine;

public class BOCollect : BuildingOperate
{
    public UISprite goldIcon;
    public UISprite foodIcon;

    protected ResourceCollector mCollector;
    protected Vault mVault;

    protected override void OnClick()
    {
        if (mCollector != null)
        {
            // When the collector is empty, the tap does nothing.
            if (mCollector.curCapacity == 0)
                return;
        }
        else if (mVault != null)
        {
            if (mVault.curStorageCapacity == 0)
                return;
        }

        BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (buildSceneManager != null)
        {
            buildSceneManager.Collect();
        }
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);

        // isZero is used as a grayScale value: 1 draws the icon grey and 0 draws it in colour.
        float isZero = 0.0f;
        if (building is ResourceCollector)
        {
            mCollector = building as ResourceCollector;

            isZero = mCollector.curCapacity == 0 ? 1 : 0;

            if (mCollector.collectResource == Resource.RESOURCE_Gold)
            {
                goldIcon.gameObject.SetActive(true);
                foodIcon.gameObject.SetActive(false);

                goldIcon.grayScale = isZero;
            }
            else
            {
                goldIcon.gameObject.SetActive(false);
                foodIcon.gameObject.SetActive(true);

                foodIcon.grayScale = isZero;
            }
        }
        else if (building is Vault)
        {
            mVault = building as Vault;
            isZero = mVault.curStorageCapacity == 0 ? 1 : 0;

            // Vaults always show the gold icon.
            goldIcon.gameObject.SetActive(true);
            foodIcon.gameObject.SetActive(false);

            goldIcon.grayScale = isZero;
        }
    }

    private void Update()
    {
        float isZero = 0.0f;
        if (mCollector != null)
        {
            isZero = mCollector.curCapacity == 0 ? 1 : 0;

            // Checks collectResource by its number: a value of 0 updates the gold icon and any
            // other value updates the food icon.
            if (mCollector.collectResource == 0)
            {
                goldIcon.grayScale = isZero;
            }
            else
            {
                foodIcon.grayScale = isZero;
            }
        }
        else if (mVault != null)
        {
            isZero = mVault.curStorageCapacity == 0 ? 1 : 0;
            goldIcon.grayScale = isZero;
        }
    }

    public override string type
    {
        get
        {
            return "OPERATE_Collect";
        }
    }
}
