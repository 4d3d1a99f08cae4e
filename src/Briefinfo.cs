/*
 * Shows a name and a level line over a world object, built on the WOEObjectUI base, which holds
 * mObjectUI, mYOffset and mPos. Init creates the UI once, caches both labels on first use and
 * fills them. UpdateWorldPos raises the anchor while an upgrade, training or research bar on the
 * same object is active. Clear drops the cached labels so the next Init finds them again.
 */
using UnityEngine;

public class BriefInfo : WOEObjectUI 
{
	protected UILabelEx mNameLabel;
	protected UILabelEx mLevelLabel;
	
	public void Init(float yOffset, string name, int level)
	{
        if(mObjectUI == null)
        {
            InitObjectUI(ObjectUIType.BriefInfo); 
        }

		mActiveNextFrame = true;
		
		mYOffset = yOffset;

		if (mNameLabel == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Name");
			mNameLabel = t.GetComponent<UILabelEx>();
		}

		mNameLabel.localizationId = name;

		if (mLevelLabel == null)
		{
			Transform t = mObjectUI.ui.transform.FindChild("Level");
			mLevelLabel = t.GetComponent<UILabelEx>();
		}

        if (level != 0)
        {
            mLevelLabel.text = Conf.LangMappingKeys.IBI_LEVEL + " " + level.ToString();
        }
        else
        {
            mLevelLabel.text = string.Empty;
        }

		mLevelLabel.GetComponent<UpdateObjectLevelLabel>().level = level;
	}

	protected override void UpdateWorldPos()
	{
		mPos = transform.position ;
		
		UpgradeBar upgradeBar = GetComponent<UpgradeBar>();
		TrainingBar trainingBar = GetComponent<TrainingBar>();
		ResearchBar researchBar = GetComponent<ResearchBar>();

		if ((upgradeBar != null && upgradeBar.active == true) ||
			(trainingBar != null && trainingBar.active == true) ||
			(researchBar != null && researchBar.active == true))
		{
			// Example: with mYOffset 2 the anchor sits 3.8 above the object while a bar is active,
			// and 2 above it otherwise.
			mPos.y += mYOffset + 1.8f; 
		}
		else
		{
			mPos.y += mYOffset; 
		}
	}

	public override void Clear()
	{
		base.Clear();
		
		mNameLabel = null;
		mLevelLabel = null;
	}
	
	public void SetInfoDesc(string desc)
	{
		mLevelLabel.text = desc;
	}
}
