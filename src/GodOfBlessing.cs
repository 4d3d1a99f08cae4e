/*
 * Drives one god entry in a blessing panel. init fills the icon, localized name, price and price
 * resource icon from a Conf.GodData record. setStatus switches the entry between usable and
 * locked, and SetGodEffect swaps glow prefabs loaded from Resources under BoardEffectParent. init
 * must run before setStatus or SetGodEffect, because both read godData; Clear nulls it again.
 * Button clicks only dispatch a BlessOnceEvent (BLESS or SUMMON) for a listener to act on.
 */
using UnityEngine;
using System;
using Conf;

public class GodOfBlessing : NewEventDispatcher {
	public GameObject Button;
	public UISprite GodIcon;
	public UISprite ResIcon;
	public UILabel GodName;
	public UILabel Money;
	public GameObject BtnSummon;
	public Transform BoardEffectParent;
	
	private GameObject BoardEffect;
	private GameObject SBoardEffect;

	private Conf.GodData godData;
	private bool isOpen;

	public void init(Conf.GodData data) {
		godData = data;
		GodIcon.spriteName = data.icon;
		GodName.text = LangMappingKeys.GetString(data.name);
		Money.text = data.sale.ToString();
		// Gold is the fallback when no Resource value equals sale_type1; the scan keeps the last
		// match it finds.
		Resource resType = Resource.RESOURCE_Gold;
		foreach(Resource type in Enum.GetValues(typeof(Resource))){
			if((int)type == data.sale_type1){
				resType = type;
			}
		}
		ResIcon.spriteName = CocUIUtility.ConvertResourceType2Constant(resType);
		isOpen = false;
	}

	public void setStatus(bool isOpen) {
		this.isOpen = isOpen;
		Button.GetComponent<BoxCollider>().enabled = isOpen; 
		// A locked god is drawn grey (grayScale 1) and its button collider is turned off, so it
		// receives no clicks.
		GodIcon.grayScale = isOpen?0:1;
		// A negative sale_type2 keeps the summon button hidden whatever isOpen is; otherwise the
		// button shows only while the god is locked.
		if(godData.sale_type2>=0){
			if(isOpen){
				BtnSummon.SetActive(false);
			}else{
				BtnSummon.SetActive(true);
			}
		}else{
			BtnSummon.SetActive(false);
		}
	}
	public void SetGodEffect(int type)
	{
		//type 0 hide ,1 show normal, 2 show special
		if(type == 0){
			setNormalBoardEffect(false);
			if( SBoardEffect!= null)
				GameObject.Destroy(SBoardEffect.gameObject);
		}else if(type == 1){
			setNormalBoardEffect(true);
			if( SBoardEffect!= null)
				GameObject.Destroy(SBoardEffect.gameObject);
		}else if(type == 2){
			setNormalBoardEffect(false);
			// The special glow is created once and then kept. Types 0 and 1 destroy it, and
			// Unity's == then treats it as null, so the next type 2 loads a fresh copy.
			if( SBoardEffect == null){
				string effectName = "LM_glow02";
				SBoardEffect = createBoardEffect(effectName);
			}
		}
	}
	private void setNormalBoardEffect(bool isShow){
		//rare item no normal effect
		if((int)godData.rank == 1)return;

		// The normal glow is created lazily on first use and afterwards only toggled. If the
		// prefab is missing, createBoardEffect returns null and the load is tried again on the
		// next call.
		if(BoardEffect == null){
			string effectName = "LM_glow";
			BoardEffect = createBoardEffect(effectName);
		}
		if(BoardEffect != null && BoardEffect.activeSelf != isShow){
			BoardEffect.SetActive(isShow);
		}

	}
	/// <summary>
	/// Loads BlessingEffect/&lt;name&gt; and parents an instance under BoardEffectParent at unit
	/// scale and zero offset. It returns null when the prefab does not exist, which callers treat
	/// as no effect.
	/// </summary>
	private GameObject createBoardEffect(string name){
		GameObject createGod = Resources.Load("BlessingEffect/"+name, typeof(GameObject)) as GameObject;
		if(createGod == null){
			return null;
		}
		GameObject rObj = UnityEngine.Object.Instantiate(createGod) as GameObject;
		rObj.transform.parent = BoardEffectParent;
		rObj.transform.localScale = Vector3.one;
		rObj.transform.localPosition = Vector3.zero;
		return rObj;
	}

	public void Clear() {
		godData = null;
	}
	public void onClick() {
		BlessOnceEvent evt = new BlessOnceEvent(BlessOnceEvent.BLESS);
		DispatchEvent(evt);
	}
	public void OnClickSummon() {
		DispatchEvent(new BlessOnceEvent(BlessOnceEvent.SUMMON));
	}
	public Conf.GodData GodData {
		get {
			return godData;
		}
	}
	public bool IsOpen {
		get {
			return isOpen;
		}
	}
}
