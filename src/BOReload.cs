/*
 * A reload button for buildings that implement IConsumer, showing the charges left as a bar and
 * the reload resource as an icon. OnClick skips buildings that are full or not consumers and
 * checks that the player can pay NeedCost in the reload resource. If so, it deducts the cost,
 * reloads, refreshes and logs the spend; if not, it deselects and opens the exchange prompt.
 * RefreshUI picks a sprite from EmIcon by fullness and resource, and runs after Init and when the
 * operate fly animation ends.
 */
using UnityEngine;
using Conf;

public class BOReload : BuildingOperate
{
    /// <summary>
    /// The member names are used as sprite names through ToString, so renaming a member changes
    /// which sprite is shown.
    /// </summary>
    enum EmIcon
    {
        BtnReload,
        BtnFull,
        BtnReloadCoin,
        BtnFullCoin,
		BtnReloadFood,
		BtnFullFood,
    }

    public UISprite spriteIcon;
    public UILabel txtHint;
    public UISlider barIron;
    private IConsumer mTower;
    private WOEObjectID mBuildId;

	public override void Init(WOEBuilding building)
    {
        base.Init(building);

		mBuildId = building.objectID;
        mTower = mBuilding as IConsumer;
 		RefreshUI();
    }

    protected override void OnClick()
    {
        CryptoIntVar cost = (CryptoIntVar)0;
        CryptoIntVar realCost = (CryptoIntVar)0;

		if (this.IsTowerFull)
            return;
		
		if (mTower == null)
            return;
		
		Resource type = mTower.ReloadResType();
		cost = (CryptoIntVar)mTower.NeedCost();
		// The cost is passed negated, which is the same sign that ChangeResource on the next line
		// uses to deduct it.
		if (WOECamera.instance.buildSceneManager.HasEnoughResource(type, -(int)cost))
		{
			realCost = WOECamera.instance.buildSceneManager.ChangeResource(type, (CryptoIntVar)(-(int)cost));
			mTower.Reload();
			RefreshUI();

			int level = mBuilding.level;
			string buildUID = mBuilding.objectID.ToString();
			// Logs the cost from NeedCost, not the realCost returned by ChangeResource.
			StatisticsLog.instance.useResource(StatisticsLog.USE_RESOURCE_WHERE_LIST.Reload, buildUID, type, (int)cost, level.ToString());
			Sns.InstructionManager.Instance.AdReloadInstEx(StatisticsLog.USE_RESOURCE_WHERE_LIST.Reload, level, mBuilding.objectID, mBuilding.uID, type, (int)cost);
		}
		else
		{
			WOECamera.instance.buildSceneManager.SendMessage("UnSelect");

			// popup 
			WOECamera.instance.buildSceneManager.AttachExchangeEvent();
		}
    }

    void RefreshUI()
    {
        if (mTower == null)
            return;
		
        float nVal = 0.0f;

        Resource type = Resource.RESOURCE_Gold;
        type = mTower.ReloadResType();

        if (IsTowerFull)
        {
            // A full tower hides the bar and shows the full sprite; a resource other than gold,
            // food or iron leaves the sprite as it was.
            barIron.gameObject.SetActive(false);
            if (type == Resource.RESOURCE_Gold)
            {
                spriteIcon.spriteName = EmIcon.BtnFullCoin.ToString();
            }
        	else if (type == Resource.RESOURCE_Food)
        	{
				spriteIcon.spriteName = EmIcon.BtnFullFood.ToString();
			}
            else if (type == Resource.RESOURCE_Iron)
            {
                spriteIcon.spriteName = EmIcon.BtnFull.ToString();
            }
            txtHint.text = Conf.LangMappingKeys.PM_Reloaded;
        }
        else
        {
            barIron.gameObject.SetActive(true);
            if (mTower != null)
            {
                nVal = mTower.ActiveTimesLeft();
                // nVal is a float, so the result is a fraction of charges left: 2 of 5 gives a
                // slider value of 0.4.
                nVal /= mTower.ActiveTimes();
            }

            this.barIron.sliderValue = nVal;

            txtHint.text = Conf.LangMappingKeys.PM_Reload;
            if (type == Resource.RESOURCE_Gold)
            {
                spriteIcon.spriteName = EmIcon.BtnReloadCoin.ToString();
            }
        	else if (type == Resource.RESOURCE_Food)
        	{
				spriteIcon.spriteName = EmIcon.BtnReloadFood.ToString();
			}
            else if (type == Resource.RESOURCE_Iron)
            {
                spriteIcon.spriteName = EmIcon.BtnReload.ToString();
            }
        }
    }

    protected override void OnOperateFlyEnd()
    {
        base.OnOperateFlyEnd();
        RefreshUI();
    }

    private bool IsTowerFull
    {
        get
        {
            // Full when the charges left reach or pass the maximum; a building that is not a
            // consumer never counts as full.
            if (mTower != null)
                return mTower.ActiveTimesLeft() >= mTower.ActiveTimes();
            return false;
        }
    }

    public override string type
    {
        get
        {
            return "OPERATE_Reload";
        }
    }
}
