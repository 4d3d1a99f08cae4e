/*
 * Confirm and cancel overlay for placing a building, set up only while the active scene manager is
 * a BuildSceneManager. Init aims the UIButtonMessage of both buttons at this object, whose Confirm
 * and Cancel forward to the build scene manager. The canBuild setter enables or disables the
 * confirm button and gates Confirm.
 */
using UnityEngine;

public class BuildOrNot : WOEObjectUI 
{
	private bool mCanBuild = false;
	
	private UIButtonEx mConfirmButton;

    public float minUiScale = 1;

	public bool canBuild
	{
		set
		{
			mCanBuild = value;
			if(mCanBuild)
			{
				mConfirmButton.Enable();
			}
			else
			{
				mConfirmButton.Disable();
			}
		}
	}

	public void Init(float yOffset)
	{
		if (WOECamera.instance.activeSceneManager is BuildSceneManager == false)
		{
			return;
		}

		if (mObjectUI == null)
		{
			InitObjectUI(ObjectUIType.BuildOrNot);
		}
		
		mActiveNextFrame = true;
	
		mYOffset = yOffset;

		// Reset on every Init, so Confirm does nothing until canBuild is set true, and that setter
		// needs the mConfirmButton found just below.
		mCanBuild = false;
		
		{
			Transform t = mObjectUI.ui.transform.FindChild("Confirm");
			mConfirmButton = t.GetComponent<UIButtonEx>();
			UIButtonMessage buttonMessage = t.GetComponent<UIButtonMessage>();
            buttonMessage.target = gameObject;
		}
		
		{
			Transform t = mObjectUI.ui.transform.FindChild("Cancel");
			UIButtonMessage buttonMessage = t.GetComponent<UIButtonMessage>();
            buttonMessage.target = gameObject;
		}
	}

	void Confirm()
	{
		if(mCanBuild)
		{
			WOECamera.instance.buildSceneManager.Build();
		}
	}

	void Cancel()
	{
		WOECamera.instance.buildSceneManager.CancelBuild();
	}

    protected override void Update()
    {
        base.Update();

        if (mObjectUI == null)
        {
            return;
        }
    
        Vector3 scale = mObjectUI.ui.transform.localScale;

		// Only x is tested: with minUiScale 1, a scale of 0.6 becomes 1 on x and y, while 1.2 is
		// left as is.
		if (scale.x > minUiScale)
		{
			return;
		}
		scale.x = minUiScale;
		scale.y = minUiScale;
		mObjectUI.ui.transform.localScale = scale;
    }
}
