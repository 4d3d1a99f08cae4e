/*
 * Shows a floating collect prompt above an object in the build scene, with one of three resource
 * icons lit, and tints its background red while the player's store of that resource is at or above
 * its maximum. Init takes a pooled widget, caches its child sprites and registers the instance in
 * the shared hint list. Update refreshes the tint each frame after the base class has placed the
 * widget, and Clear unregisters the instance and returns the widget to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectResource : WOEObjectUI
{
	protected UISprite bg;
	protected UISprite gold;		
	protected UISprite food;
	protected UISprite iron;
	protected Resource mResource;
	protected PlayerData mPlayerData;
	
	public void Init( float yOffset, Resource resource )
	{
		// Outside the build scene, or when this instance is already registered, Init does nothing,
		// so a second call before Clear cannot add a duplicate list entry.
		if(!(WOECamera.instance.activeSceneManager is BuildSceneManager)
			|| sUIHintList.Contains(this))
			return;
		
		if (mObjectUI == null) {
			InitObjectUI( ObjectUIType.CollectResource );
		}
		
		// While a building is being created from the UI, Init does not schedule the widget to
		// appear.
		if(!WOECamera.instance.activeSceneManager.createBuildingFromUI)
		{
			mActiveNextFrame = true ;
		}
		
		mYOffset = yOffset ;
		mResource = resource;
		UIButtonMessage btnMsg = mObjectUI.ui.GetComponent<UIButtonMessage>();
		btnMsg.target = this.gameObject;
		
		if(bg == null)
			bg = mObjectUI.ui.transform.FindChild("BG").GetComponent<UISprite>() ;
		
		if(gold == null)
			gold = mObjectUI.ui.transform.FindChild("ResourceRoot/Gold").GetComponent<UISprite>() ;
		
		if(food == null)
			food = mObjectUI.ui.transform.FindChild("ResourceRoot/Food").GetComponent<UISprite>() ;
		
		if(iron == null)
			iron = mObjectUI.ui.transform.FindChild("ResourceRoot/Iron").GetComponent<UISprite>() ;
		
		// All three icons are turned off first because a pooled widget may still show the icon
		// from its previous use; a resource other than these three leaves none visible.
		gold.gameObject.SetActive(false);
		food.gameObject.SetActive(false);
		iron.gameObject.SetActive(false);
		
		if(resource == Resource.RESOURCE_Gold)
		{
			gold.gameObject.SetActive(true);
		}
		else if(resource == Resource.RESOURCE_Food)
		{
			food.gameObject.SetActive(true);
		}
		else if(resource == Resource.RESOURCE_Iron)
		{
			iron.gameObject.SetActive(true);
		}
		
		sUIHintList.Add( this );
		
		mPlayerData = PlayerManager.instance.Player;
	}
	
	protected override void UpdateWorldPos()
	{
		mPos = transform.position ;
		mPos.y += mYOffset + 1f ;
	}
	
	protected override void Update()
	{
		base.Update();
		
		if (mObjectUI == null) {
			return;
		}
		
		if((mResource==Resource.RESOURCE_Gold && mPlayerData.GetGold() >= mPlayerData.GetGoldMax()) || 
			(mResource==Resource.RESOURCE_Food && mPlayerData.GetFood() >= mPlayerData.GetFoodMax()) ||
			(mResource==Resource.RESOURCE_Iron && mPlayerData.GetIron() >= mPlayerData.GetIronMax()))
		{
			bg.color = Color.red;
		}
		else
		{
			bg.color = Color.white;
		}
	}
	
	public override void Clear ()
	{
		if(sUIHintList.Contains( this ))
		{
			sUIHintList.Remove( this );
		}
		
		base.Clear();
		
		bg = null ;
		gold = null ;
		food = null;
		iron = null;
	}
	
	protected void SelectOnUI()
	{
		BuildSceneManager bm = WOECamera.instance.buildSceneManager;
		bm.OnPress( this.gameObject, Vector3.zero );
	}
}
