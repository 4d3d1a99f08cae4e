/*
 * Drives a VIP screen with a progress bar toward the next level and a sliding set of privilege
 * pages, one per level from 1 to 11. Start sets page 1 and calls updateVip, which fills the
 * header, the bar and the first page. A page is built from its level's predefined data the first
 * time it is needed and kept in mPrevilegePage, so later visits only reparent the cached page. The
 * arrow handlers hide both arrows, tween moveObject by 900 units per page and place the neighbour
 * page beside the current one. When the tween finishes, its callback detaches the old page, moves
 * the index and restores the arrows.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipPanel : CocUIBase {
	#region public definitions
	public UIButtonEx leftArrow;
	public UIButtonEx rightArrow;
	
	public Transform leftPart;
	public Transform rightPart;
	
	public GameObject moveObject;
	public GameObject movePanel;
	
	public UILabelEx label_title;
	public UICheckbox btn_recharge;
	public Transform exp_foreground;
	public UILabelEx label_nextIntro;
	public UILabelEx label_vipIcon;

	/// <summary>
	/// Top-left of the first privilege row inside a page; each later row sits lower by the previous
	/// row's background height plus PREVILEGE_LIST_GAP.
	/// </summary>
	public const int PREVILEGE_LIST_SX = -367;
	public const int PREVILEGE_LIST_SY = 607;
	public const int PREVILEGE_LIST_GAP = 10;
	/// <summary>
	/// Added to the total height of the rows to size the page background, while PREVILEGE_MIN_PLUS
	/// pads each row's label height for that row's background.
	/// </summary>
	private const int PREVILEGE_HEIGHT_BASE = 242;
	private const int PREVILEGE_MIN_PLUS = 40;
	
	public Transform prefab_previlege;
	public Transform prefab_parent;
	
	public Transform prefab_previlegeList;
	public VipPackIntroPanel vipPackIntroPanel;
	#endregion
	
	#region private variables	
	int mCurrentLevel;
	float mCurrentCost;
	
	/// <summary>
	/// Built pages, keyed by page index, which is also the VIP level whose data they show; pages
	/// detached after a slide stay here and are reused.
	/// </summary>
	Dictionary<int,Transform> mPrevilegePage;	
	/// <summary>
	/// Kept within 1 to 11 by the arrow logic, and changed only when a slide tween finishes.
	/// </summary>
	int mCurrentPageIndex;
	
	bool mFreeEnable;
	
	TweenPosition tweenPosition;	
	#endregion
	
	
	void Start(){
		leftArrow.gameObject.SetActive(false);
		rightArrow.gameObject.SetActive(false);
		mCurrentPageIndex = 1;
		updateVip();
	}
	
	void updateVip(){
		mCurrentLevel = 0;
		// updateExp and the title read the level and spend set here; level 0 gives the title VIP
		// [Lv0].
		mCurrentCost = 3;
		label_title.text = "VIP [Lv" + mCurrentLevel +"]";
		btn_recharge.isChecked = true;		
		label_vipIcon.text = mCurrentLevel + "";
		
		updateExp();
		
		updateCurrentPrevilegePage();
	}
	
	void updateCurrentPrevilegePage(){
		// Created lazily because createPrevilegePage adds to it and the arrow handlers read from
		// it.
		if( mPrevilegePage == null ){
			mPrevilegePage = new Dictionary<int, Transform>();
		}
		Transform targetPrevilegeTransform = null;
		if( mPrevilegePage.ContainsKey(mCurrentPageIndex) ){
			//already exist, just fetch it
			targetPrevilegeTransform = mPrevilegePage[mCurrentPageIndex];
		}else{
			//not exist, so create new one, and add to dictionary
			targetPrevilegeTransform = createPrevilegePage(mCurrentPageIndex);
		}

		// Reparented on every call, since a cached page may have been detached by a finished
		// slide.
		targetPrevilegeTransform.parent = prefab_parent;
		targetPrevilegeTransform.localScale = new Vector3(1,1,1);
		targetPrevilegeTransform.localPosition = new Vector3(0, -800, -5);
		updateArrow();
	}
	
	void updateArrow(){
		// Page 1 hides the left arrow and page 11 hides the right one, which keeps the index
		// within 1 to 11.
		if( mCurrentPageIndex == 1 ){
			leftArrow.gameObject.SetActive(false);		
			rightArrow.gameObject.SetActive(true);
		}else if( mCurrentPageIndex == 11 ){
			leftArrow.gameObject.SetActive(true);	
			rightArrow.gameObject.SetActive(false);
		}else{
			leftArrow.gameObject.SetActive(true);	
			rightArrow.gameObject.SetActive(true);
		}		
	}
	
	Transform createPrevilegePage(int pageIndex){		
		Transform t_transform = GameObject.Instantiate(prefab_previlege) as Transform;
						
		// Child lookups follow fixed names in the page prefab, and each [x] in a template is
		// replaced by the page index, so page 3 puts 3 in all three labels.
		UILabelEx	t_label = t_transform.FindChild("1-tip").FindChild("nextTip").GetComponent<UILabelEx>();
		string t_text = Conf.LangMappingKeys.VIP_LEVEL_PREVILEGE;
		t_text = t_text.Replace("[x]",pageIndex+"");
		t_label.text = t_text;
		UILabelEx t_previlegeBtnText = t_transform.FindChild("2-pack").FindChild("2-PackBtn").FindChild("lblPackIcon").GetComponent<UILabelEx>();
		// Here the template is the pack button label's own prefab text, unlike the other two
		// labels, whose templates come from language keys.
		t_text = t_previlegeBtnText.text;
		t_text = t_text.Replace("[x]",pageIndex+"");
		t_previlegeBtnText.text = t_text;
		UILabelEx	t_packLabel = t_transform.FindChild("2-pack").FindChild("5-VipPack").FindChild("label").GetComponent<UILabelEx>();
		t_text = Conf.LangMappingKeys.VIP_PACK_LABEL;
		t_text = t_text.Replace("[x]",pageIndex+"");
		t_packLabel.text = t_text;
		UIButtonMessage t_btn_previlege = t_transform.FindChild("2-pack").FindChild("2-PackBtn").GetComponent<UIButtonMessage>();
		// Clicking the pack button sends OnPopPackInformation to this panel's game object.
		t_btn_previlege.target = gameObject;
		t_btn_previlege.functionName = "OnPopPackInformation";		
		VipLevelPrevilegePredefineData levelData = getVipLevelData(pageIndex);
		createPrevilegeList(levelData,t_transform);
		// The page is registered before it is returned, so updateCurrentPrevilegePage and the
		// arrow handlers find it on later visits.
		mPrevilegePage.Add(pageIndex,t_transform);
		t_transform.name = "PrevilegePanel";
		return t_transform;
	}
	
	void createPrevilegeList(VipLevelPrevilegePredefineData data,Transform prefab){
		// Row numbers carry on across all five groups, so rows are numbered 1, 2, 3 and so on in
		// display order: structures, specials, gains, displays, then the daily reward.
		int _previlegeIndex = 0;
		// Running vertical offset of the next row; it starts at zero and only decreases.
		float _previlegeSY = 0f;
		Transform _transform  = null;
		Transform _parent  = prefab.FindChild("3-previlegeList");
		
		VipPrevilegeStructureData[] 	t_list_structure 	= data.list_structure;		
		UILabelEx	t_label = null;
		Transform t_background = null;		
		float t_actualHeight = 0f;
		for(int i = 0;i<t_list_structure.Length;i++){
			_previlegeIndex ++;
			VipPrevilegeStructureData structureData = t_list_structure[i];
			_transform = Instantiate(prefab_previlegeList) as Transform;
			t_label = _transform.FindChild("label").GetComponent<UILabelEx>();
			t_label.text = Conf.LangMappingKeys.VIP_PREVILEGE.Replace("[x]",_previlegeIndex+"")+analysPrevilegeStructure(structureData);
			_transform.parent = _parent;
			_transform.localScale = new Vector3(1,1,1);
			t_background = _transform.FindChild("background");
			// A row's height is its label's rendered height, relative size times scale. For
			// example, labels 30 and 60 high give backgrounds 70 and 100, rows at y 607 and 527,
			// and a final offset of -190.
			t_actualHeight = t_label.relativeSize.y * t_label.transform.localScale.y;
			t_background.localScale = new Vector3(t_background.localScale.x,t_actualHeight+PREVILEGE_MIN_PLUS,1);	
			_transform.localPosition = new Vector3(PREVILEGE_LIST_SX,PREVILEGE_LIST_SY+_previlegeSY);
			_previlegeSY-= t_background.transform.localScale.y+PREVILEGE_LIST_GAP;
		}
		
		VipPrevilegeSpecialData[] 		t_list_special 		= data.list_special;	
		for(int i = 0;i<t_list_special.Length;i++){
			_previlegeIndex ++;
			VipPrevilegeSpecialData specialData = t_list_special[i];
			_transform = Instantiate(prefab_previlegeList) as Transform;
			t_label = _transform.FindChild("label").GetComponent<UILabelEx>();
			t_label.text = Conf.LangMappingKeys.VIP_PREVILEGE.Replace("[x]",_previlegeIndex+"")+analysPrevilegeSpecial(specialData);
			_transform.parent = _parent;
			t_background = _transform.FindChild("background");
			t_actualHeight = t_label.relativeSize.y * t_label.transform.localScale.y;
			t_background.localScale = new Vector3(t_background.localScale.x,t_actualHeight+PREVILEGE_MIN_PLUS,1);	
			_transform.localPosition = new Vector3(PREVILEGE_LIST_SX,PREVILEGE_LIST_SY+_previlegeSY);
			_previlegeSY-= t_background.transform.localScale.y+PREVILEGE_LIST_GAP;
		}
		
		VipPrevilegeGainData[] 			t_list_gain 		= data.list_gain;
		for(int i = 0;i<t_list_gain.Length;i++){
			_previlegeIndex ++;
			VipPrevilegeGainData gainData = t_list_gain[i];
			_transform = Instantiate(prefab_previlegeList) as Transform;
			t_label = _transform.FindChild("label").GetComponent<UILabelEx>();
			t_label.text = Conf.LangMappingKeys.VIP_PREVILEGE.Replace("[x]",_previlegeIndex+"")+analysPrevilegeGain(gainData);
			_transform.parent = _parent;
			t_background = _transform.FindChild("background");
			t_actualHeight = t_label.relativeSize.y * t_label.transform.localScale.y;
			t_background.localScale = new Vector3(t_background.localScale.x,t_actualHeight+PREVILEGE_MIN_PLUS,1);	
			_transform.localPosition = new Vector3(PREVILEGE_LIST_SX,PREVILEGE_LIST_SY+_previlegeSY);
			_previlegeSY-= t_background.transform.localScale.y+PREVILEGE_LIST_GAP;
		}
		
		VipPrevilegeDisplayData[] 		t_list_display 		= data.list_display;
		for(int i = 0;i<t_list_display.Length;i++){
			_previlegeIndex ++;
			VipPrevilegeDisplayData displayData = t_list_display[i];
			_transform = Instantiate(prefab_previlegeList) as Transform;
			t_label = _transform.FindChild("label").GetComponent<UILabelEx>();
			t_label.text = Conf.LangMappingKeys.VIP_PREVILEGE.Replace("[x]",_previlegeIndex+"")+analysPrevilegeDisplay(displayData);
			_transform.parent = _parent;
			t_background = _transform.FindChild("background");
			t_actualHeight = t_label.relativeSize.y * t_label.transform.localScale.y;
			t_background.localScale = new Vector3(t_background.localScale.x,t_actualHeight+PREVILEGE_MIN_PLUS,1);	
			_transform.localPosition = new Vector3(PREVILEGE_LIST_SX,PREVILEGE_LIST_SY+_previlegeSY);
			_previlegeSY-= t_background.transform.localScale.y+PREVILEGE_LIST_GAP;
		}
		
		VipPrevilegeDailyData 			t_daily 			= data.daily;
		// The daily reward is a single optional row, added only when the data has one.
		if( t_daily != null ){
			_previlegeIndex ++;
			_transform = Instantiate(prefab_previlegeList) as Transform;
			t_label = _transform.FindChild("label").GetComponent<UILabelEx>();
			t_label.text = Conf.LangMappingKeys.VIP_PREVILEGE.Replace("[x]",_previlegeIndex+"")+analysPrevilegeDaily(t_daily);
			_transform.parent = _parent;
			t_background = _transform.FindChild("background");
			t_actualHeight = t_label.relativeSize.y * t_label.transform.localScale.y;
			t_background.localScale = new Vector3(t_background.localScale.x,t_actualHeight+PREVILEGE_MIN_PLUS,1);	
			_transform.localPosition = new Vector3(PREVILEGE_LIST_SX,PREVILEGE_LIST_SY+_previlegeSY);
			_previlegeSY-= t_background.transform.localScale.y+PREVILEGE_LIST_GAP;
		}
		
		t_background = prefab.FindChild("0-Background");
		// The page background grows with its rows: an offset of -190 gives a height of 190 + 242 =
		// 432.
		t_background.transform.localScale = new Vector3(t_background.transform.localScale.x,_previlegeSY*-1+PREVILEGE_HEIGHT_BASE,t_background.transform.localScale.z);
	}
	
	/// <summary>
	/// Each analys method maps its enum value to a language string; a type with no case yields an
	/// empty string, so its row shows only the numbered prefix.
	/// </summary>
	string analysPrevilegeDisplay(VipPrevilegeDisplayData displayData){
		switch( displayData.type ){
		case Enum_Vip_Display_Type.VipIDSignal:
			return Conf.LangMappingKeys.VIP_LIST_20;
		case Enum_Vip_Display_Type.VipNicknameColor:
			return Conf.LangMappingKeys.VIP_LIST_21;
		}
		return string.Empty;
	}
	
	string analysPrevilegeDaily(VipPrevilegeDailyData dailyData){
		string result = Conf.LangMappingKeys.VIP_LIST_22;
		// Each resource gets its own indented line after the header, followed by one line for each
		// package of a known type; other package types add nothing.
		result+="\n       "+Conf.LangMappingKeys.RT_GOLD+":"+dailyData.goldPlus;
		result+="\n       "+Conf.LangMappingKeys.RT_FOOD+":"+dailyData.foodPlus;
		result+="\n       "+Conf.LangMappingKeys.RT_DIAMOND+":"+dailyData.gemPlus;		
		VipPrevilegePackage[] t_list_package = dailyData.list_package;
		string t_package = string.Empty;
		foreach(VipPrevilegePackage package in t_list_package){
			switch(package.packType){
			case Enum_Vip_Pack.Pack_LegionBannerDebris:
				t_package += "\n      "+Conf.LangMappingKeys.VIP_LIST_PAK_1;
				break;
			case Enum_Vip_Pack.Pack_equipment:
				t_package +="\n      "+Conf.LangMappingKeys.VIP_LIST_PAK_2;
				break;
			case Enum_Vip_Pack.Pack_horn:
				t_package +="\n      "+Conf.LangMappingKeys.VIP_LIST_PAK_3;
				break;
			case Enum_Vip_Pack.Pack_specialTrap:
				t_package +="\n      "+Conf.LangMappingKeys.VIP_LIST_PAK_4;
				break;
			}
		}		
		result  +=t_package;
		return result;
	}
	
	string analysPrevilegeGain(VipPrevilegeGainData gainData){
		switch(gainData.type){
		case Enum_Vip_Gain_Type.ReduceReinforceCD:
			return Conf.LangMappingKeys.VIP_LIST_12;
		case Enum_Vip_Gain_Type.SpeedUpProduct:
			return Conf.LangMappingKeys.VIP_LIST_13;
		case Enum_Vip_Gain_Type.AddExp:
			return Conf.LangMappingKeys.VIP_LIST_14;
		case Enum_Vip_Gain_Type.FreeSearch:
			return Conf.LangMappingKeys.VIP_LIST_15;
		case Enum_Vip_Gain_Type.AddSingleRaidTime:
			return Conf.LangMappingKeys.VIP_LIST_16;
		case Enum_Vip_Gain_Type.AddEmpireWarTime:
			return Conf.LangMappingKeys.VIP_LIST_17;
		case Enum_Vip_Gain_Type.AddBeAttackedSheildTime:
			return Conf.LangMappingKeys.VIP_LIST_18;
		case Enum_Vip_Gain_Type.AddLotteryBonus:
			return Conf.LangMappingKeys.VIP_LIST_19;
		}
		return string.Empty;
	}
	
	string analysPrevilegeSpecial(VipPrevilegeSpecialData specialData){
		switch(specialData.type){
		case Enum_Vip_Special_Type.VipShield:
			return Conf.LangMappingKeys.VIP_LIST_6;
		case Enum_Vip_Special_Type.VipHero:
			return Conf.LangMappingKeys.VIP_LIST_7;
		case Enum_Vip_Special_Type.VipEmpireIcon:
			// NGUI colour tags tint the extra text: [00FF00] makes the added note green, and
			// [FF0000] makes counts red.
			return Conf.LangMappingKeys.VIP_LIST_8+"\n        [00FF00]"+Conf.LangMappingKeys.VIP_LIST_8_ADD;
		case Enum_Vip_Special_Type.VipFlag:
			return Conf.LangMappingKeys.VIP_LIST_9;
		case Enum_Vip_Special_Type.VipRecourceTime:
			// The data's count appears in red brackets, so a count of 2 shows (2).
			return Conf.LangMappingKeys.VIP_LIST_10+"    [FF0000]  ("+specialData.count+")\n         [00FF00]"+Conf.LangMappingKeys.VIP_LIST_10_ADD;
		case Enum_Vip_Special_Type.VipDoubleReturn:
			return Conf.LangMappingKeys.VIP_LIST_11+"\n        [00FF00]"+Conf.LangMappingKeys.VIP_LIST_11_ADD;
		}
		return string.Empty;
	}
	
	string analysPrevilegeStructure(VipPrevilegeStructureData structureData){
		switch(structureData.type){
		case Enum_Vip_Structure_Type.Trap:
			return Conf.LangMappingKeys.VIP_LIST_2+ "  [FF0000]("+structureData.count+")";
		case Enum_Vip_Structure_Type.Wall:
			return Conf.LangMappingKeys.VIP_LIST_1+"  [FF0000]("+structureData.count+")";
		case Enum_Vip_Structure_Type.VipStructure:
			return Conf.LangMappingKeys.VIP_LIST_5+"\n        [00FF00]"+Conf.LangMappingKeys.VIP_LIST_5_ADD;
		case Enum_Vip_Structure_Type.VipDeco:
			return Conf.LangMappingKeys.VIP_LIST_4;
		case Enum_Vip_Structure_Type.VipTrap:
			return Conf.LangMappingKeys.VIP_LIST_3;
		}
		return string.Empty;
	}
	
	VipLevelPrevilegePredefineData getVipLevelData(int level){
		// A linear search returns the first entry whose VipLevel matches, or null when none does.
		VipPrevilegePredefineData VipPrevilegeData = WOEUtility.GetVipPreData();
		VipLevelPrevilegePredefineData[] allData = VipPrevilegeData.Vip;
		foreach( VipLevelPrevilegePredefineData t_levelData in allData ){
			if( t_levelData.VipLevel == level ){
				return t_levelData;
			}
		}
		return null;
	}

	void updateExp(){		
		int t_exp_foreground_width = 255;
		// Below level 11 the bar fills by spend over the next level's price. With a price of 100
		// and a spend of 3, 0.03 × 255 + 1 gives about 8.65, and the text shows 97 remaining for
		// level 1.
		if( mCurrentLevel < 11 ){
			int t_nextPrice = WOEUtility.Price4VipLevel(mCurrentLevel+1);
			float percent = mCurrentCost/t_nextPrice;
			float target = percent*t_exp_foreground_width+1;
			
			exp_foreground.localScale = new Vector3(target,exp_foreground.localScale.y,exp_foreground.localScale.z);
			string t_text = Conf.LangMappingKeys.VIP_RECHARGE_TIP;
			float t_remain = t_nextPrice - mCurrentCost;
			t_text = t_text.Replace("[x]",t_remain+"");
			t_text = t_text.Replace("[o]",(mCurrentLevel+1)+"");
			label_nextIntro.text = t_text;
		}else{
			// At level 11 or above the bar is drawn at full width and the text is fixed.
			exp_foreground.localScale = new Vector3(t_exp_foreground_width,exp_foreground.localScale.y,exp_foreground.localScale.z);
			label_nextIntro.text = "你已到达vip最高等级";
		}
		
	}
	
	public void OnPackClose(){
		// Shows again the arrows hidden by OnPopPackInformation, matching the current page.
		updateArrow();
		vipPackIntroPanel.close();
	}
	
	public void OnClickFreeGet(){
		
	}
	
	public void OnPopPackInformation(){
		// Both arrows stay hidden while the pack popup is open; OnPackClose brings them back.
		leftArrow.gameObject.SetActive(false);
		rightArrow.gameObject.SetActive(false);
		vipPackIntroPanel.open(mCurrentPageIndex,getVipPackPredefine(mCurrentPageIndex));
	}
	
	VipSinglePackPredefine getVipPackPredefine(int level){
		// The same first-match search as getVipLevelData, matched on the pack's level; null when
		// nothing matches.
		VipPackPredefineData VipPackData = WOEUtility.GetVipPackPreData();
		VipSinglePackPredefine[] packsData = VipPackData.packs;
		foreach( VipSinglePackPredefine t_packData in packsData ){
			if( t_packData.level == level ){
				return t_packData;
			}
		}
		return null;
	}
	
	public void OnClickRecharge(){
		// Keeps the recharge checkbox checked after a click.
		btn_recharge.isChecked = true;
	}
	
	public void OnRightArrowClick(){
		// Both arrows stay hidden until OnMoveLeftFinish, so a second slide cannot start in the
		// middle of the tween.
		rightArrow.gameObject.SetActive(false);
		leftArrow.gameObject.SetActive(false);
		
		// Page n is in view when moveObject sits at x = -900·(n-1). From page 1 the target is
		// therefore -900, which brings page 2 into view.
		tweenPosition = TweenPosition.Begin(moveObject,0.6f,new Vector3(-900*mCurrentPageIndex,moveObject.transform.localPosition.y,0));
		tweenPosition.method = UITweener.Method.EaseIn;
		tweenPosition.onFinished = new UITweener.OnFinished(OnMoveLeftFinish);
		// leftPart and rightPart record the two pages in the slide, so the finish handler knows
		// which one to detach.
		leftPart = mPrevilegePage[mCurrentPageIndex];		
		
		int t_rightPageIndex = mCurrentPageIndex + 1;
		if( mPrevilegePage.ContainsKey(t_rightPageIndex) ){
			rightPart = mPrevilegePage[t_rightPageIndex];
		}else{
			rightPart = createPrevilegePage(t_rightPageIndex);
		}
		
		// The incoming page's y is -800 minus movePanel's y, so with movePanel at 200 the page
		// lands at -1000.
		float localY = movePanel.transform.localPosition.y;
		
		rightPart.parent = prefab_parent;
		rightPart.localScale = new Vector3(1,1,1);
		// Placed one page width, 900 units, to the right of the current page.
		rightPart.localPosition = new Vector3(leftPart.localPosition.x+900,-800+localY*-1,-5);
	}
	
	public void OnMoveLeftFinish(UITweener tweener){
		// The page that slid out is detached but stays cached, and the index changes only now,
		// after the tween has finished.
		leftPart.parent = null;
		mCurrentPageIndex++;
		updateArrow();
	}
	
	public void OnMoveRightFinish(UITweener tweener){
		rightPart.parent = null;
		mCurrentPageIndex--;
		updateArrow();
	}
	
	public void OnLeftArrowClick(){
		rightArrow.gameObject.SetActive(false);
		leftArrow.gameObject.SetActive(false);
		// This is the target for page n-1; from page 2 it is x = 0, the position of page 1.
		tweenPosition = TweenPosition.Begin(moveObject,0.6f,new Vector3(-900*(mCurrentPageIndex-2),moveObject.transform.localPosition.y,0));
		tweenPosition.method = UITweener.Method.EaseIn;
		tweenPosition.onFinished = new UITweener.OnFinished(OnMoveRightFinish);
		// The current page is the one sliding out to the right, so OnMoveRightFinish detaches it.
		rightPart = mPrevilegePage[mCurrentPageIndex];		
		
		int t_leftPageIndex = mCurrentPageIndex - 1;
		if( mPrevilegePage.ContainsKey(t_leftPageIndex) ){
			leftPart = mPrevilegePage[t_leftPageIndex];
		}else{
			leftPart = createPrevilegePage(t_leftPageIndex);
		}
		float localY = movePanel.transform.localPosition.y;
		
		leftPart.parent = prefab_parent;
		leftPart.localScale = new Vector3(1,1,1);
		// Placed one page width to the left of the current page, at the same y offset used for
		// right slides.
		leftPart.localPosition = new Vector3(rightPart.localPosition.x-900,-800+localY*-1,-5);
	}
	
	public void OnCloseClick(){
		Close(false);
	}
}
