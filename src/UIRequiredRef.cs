/*
 * Shows one requirement line, an item or a resource, with the amount owned against the amount
 * needed: green when enough, red otherwise. A setRequiredConfig overload fills leftNum and gainNum
 * from bag items or player resources, and refreshUI then draws them. removeRequiredConfig hides
 * the line and marks it invalid.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIRequiredRef. Trace the config about required item.
/// </summary>
public class UIRequiredRef : MonoBehaviour {

	[HideInInspector]
	public RequiredDefs requiredDefs;
	public UIItemRef uiRef;
	public UILabel txtName;
	public UILabel txtRequireds;
	public Transform root;

	private UIResouceRef uiResRef;

	[HideInInspector]
	public List<Inv.Item> leftRefs;
	private int leftNum;
	private int gainNum;
	private int mOverLevel;

	private ItemDataManager mDataMgr;
	/// <summary>
	/// Reads ItemDataManager.Instance on first use and caches it.
	/// </summary>
	private ItemDataManager DataMgr {
		get {
			if(null == mDataMgr) {
				mDataMgr = ItemDataManager.Instance;
			}
			return mDataMgr;
		}
	}

	private bool mIsValid;

	public bool IsValid {
		get {
			return mIsValid;
		}
	}

	public void removeRequiredConfig() {
		mIsValid = false;
		gameObject.SetActive(mIsValid);
	}

	public void destroyResouceRef() {
		if(uiResRef != null) {
			Destroy(uiResRef.gameObject);
			uiResRef = null;
		}
	}
	/// <summary>
	/// True when the amount owned covers the amount needed, so 5 owned against 3 needed is enough.
	/// </summary>
	public bool HasEnough {
		get {
			if(leftNum >= gainNum) {
				return true;
			} else {
				return false;
			}
		}
	}

	public int UsedMoreLevel {
		get {
			return mOverLevel;
		}
	}

	/// <summary>
	/// Matching bag items come from getSameItemsByCode with selfGuid, the code and the required
	/// level. Example: required level 2 with a first match at level 4 gives mOverLevel 2 and a
	/// shown item at level 4; with no match, the required level is shown and mOverLevel stays 0. If
	/// no default item can be built, the line hides and a tip is pushed.
	/// </summary>
	public void setRequiredConfig(string selfGuid, RequiredConfig rCf) {
		mIsValid = true;
		gameObject.SetActive(mIsValid);

		leftRefs = DataMgr.getSameItemsByCode(selfGuid, rCf.item_code, 0, (int)rCf.level);
		leftNum = DataMgr.getLeftNumber(leftRefs);
		gainNum = (int)rCf.number;
		mOverLevel = 0;
		int itemLv = (int)rCf.level;
		if(leftRefs.Count > 0) {
			itemLv = (int)leftRefs[0].level;
			mOverLevel = itemLv - (int)rCf.level;
		}
		uiRef.itRef = DataMgr.newDefaultItem(rCf.item_code, itemLv);
		if( null == uiRef.itRef ) {
			gameObject.SetActive( false );
			string errInfo = string.Format( Conf.LangMappingKeys.ITEM_NotFind, rCf.item_code );	
			DalteRen.instance.popupTips.PushTip( errInfo );
			return;
		} 
	}

	/// <summary>
	/// Hides the item view and creates the resource view under root only once, then reuses it.
	/// leftNum is read from the player for the given resource, and any other resource type reads
	/// iron.
	/// </summary>
	public void setRequiredConfig(string selfGuid, ResConfig rCf) {
		mOverLevel = 0;
		mIsValid = true;
		gameObject.SetActive(mIsValid);
		gainNum = rCf.number;

		if(uiRef != null) {
			uiRef.gameObject.SetActive(false);
		} 
		if(uiResRef == null) {
			uiResRef = UIResouceRef.Create(rCf.res);
			uiResRef.transform.parent = root;
			uiResRef.transform.localScale = Vector3.one;
			uiResRef.transform.localPosition = Vector3.zero;
		} 
		switch (rCf.res) {
		case Resource.RESOURCE_Gold:
			leftNum = PlayerManager.instance.Player.GetGold();
			break;
		case Resource.RESOURCE_Food:
			leftNum = PlayerManager.instance.Player.GetFood();
			break;
		case Resource.RESOURCE_Diamond:
			leftNum = PlayerManager.instance.Player.GetGem();
			break;
		case Resource.RESOURCE_WarPoints:
			leftNum = PlayerManager.instance.Player.GetWarPoints();
			break;
		default:
			leftNum = PlayerManager.instance.Player.GetIron();
			break;
		}
	}

	public void refreshUI() {
		// The branch depends on whether the item view is active, which the resource overload turns
		// off. The label reads owned/needed, for example 3/5 in red.
		if( uiRef.gameObject.activeSelf) {
			uiRef.refresh( 0 );
			if(null != uiRef && null != txtName) {
				txtName.text = WOEUtility.GetItemName( uiRef.itRef.ItCf );
			}
		} else if(uiResRef != null && txtName != null) {
			txtName.text = CocUIUtility.ConvertResourceType(uiResRef.type);
		}
		if( leftNum >= gainNum ) {
			txtRequireds.color = Color.green;
		} else {
			txtRequireds.color = Color.red;
		}
		txtRequireds.text = leftNum + "/" + gainNum;
	}

	/// <summary>
	/// Reqireds defs.
	/// </summary>
	public class RequiredDefs {
		public RequiredConfig requiredCf;
		public List<Inv.Item> leftRefs;
		public int leftNum;
		public ItemConfig itCf;
	}
}

/// <summary>
/// Icon for one resource type; Create instantiates the prefab and sets the sprite name from the
/// type.
/// </summary>
public class UIResouceRef : MonoBehaviour {
	public UISprite spriteIcon;
	private Resource mResouceType;
	
	public static UIResouceRef Create(Resource resourceType) {
		UIResouceRef uiRef = null;
		uiRef =        Instantiate( PrefabAssets.Instance.PrefabUIResouceRef );
		
		uiRef.refresh(resourceType);
		return uiRef;
	}
	
	public void refresh(Resource resourceType) {
		spriteIcon.spriteName = CocUIUtility.ConvertResourceType2Constant( resourceType );
		mResouceType = resourceType;
	}
	public Resource type {
		get {
			return mResouceType;
		}
	}
}
