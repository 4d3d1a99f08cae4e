/*
 * Represents one blessing item on screen, with its particle effect, name labels and two kinds of
 * movement. init derives the effect prefab from the item code and places an optional BlessMask
 * just behind it. SetNameVisible switches between a single name label and the bag name plus level
 * labels, all coloured by quality. SetMove followed by Move, called once per fixed step, animates
 * a straight glide to a target. SetMouseMove and SetMouseMoveOver reparent the item for a drag and
 * back; Start must already have run, since it sets dragRoot and root.
 */
using UnityEngine;
using Conf;

public class HoroscopeItem : NewEventDispatcher {
	/// <summary>
	/// Duration in seconds of the SetMove glide.
	/// </summary>
	private const float MOVE_TIME = 0.5f;

	public ParticleSystem BlessMask;
	public float BlessMaskAlpha = 0.3f;

	public UILabel TxtName;

	public UILabel TxtName_Bag;
	public UILabel TxtLv_Bag;

	private BlessingItemData data;

	private GameObject particleEffect;

	private GameObject dragRoot;
	private UIRoot root;
	private Transform originalParent;
	private Vector3 origianlParticlePos;
	private Vector3 targetPos;

	private float _xStep;
	private float _yStep;

	private int totalMoveTime;
	private int currTimeStep;

	private bool isDragging;
	private bool isMoveOver;

	void Start () {
		dragRoot = this.gameObject;
		root = NGUITools.FindInParents<UIRoot>(dragRoot.gameObject);
		isMoveOver = false;
		isDragging = false;
	}
	
	void onClick() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.CLICK));
	}
	void onPress() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.PRESS));
	}
	void onRelease() {
		DispatchEvent(new HoroscopeItemEvent(HoroscopeItemEvent.RELEASE));
	}

	void OnDrag(Vector2 delta) {
		if(!isDragging) {
			return;
		}
		// Scales the pointer delta by the UIRoot pixel adjustment, so the item tracks the pointer
		// in NGUI local units. The drag is ignored unless SetMouseMove has enabled dragging.
		dragRoot.transform.localPosition += (Vector3)delta * root.pixelSizeAdjustment;
	}

	public void init(BlessingItemData data) {
		this.data = data;
		// Uses the last two characters of item_code; for example, a code ending in 07 loads
		// BlessingEffect/LM07. A code shorter than two characters makes Substring throw.
		string resource = "LM" + data.item_code.Substring(data.item_code.Length-2);

		GameObject createEffect = null;
        createEffect = Resources.Load("BlessingEffect/"+resource, typeof(GameObject)) as GameObject;
		// Falls back to LM01 when the specific prefab is missing. If that one is missing too, the
		// method returns without creating the effect or adjusting BlessMask.
		if(createEffect == null){
        	createEffect = Resources.Load("BlessingEffect/LM01", typeof(GameObject)) as GameObject;
		}
		if(createEffect == null){
			return;
		}
        particleEffect = GameObject.Instantiate(createEffect) as GameObject;
        particleEffect.transform.parent = this.transform;
        particleEffect.transform.localScale = Vector3.one;
        // The effect sits at local z -5. The mask is placed one unit lower in z, at -6.
        origianlParticlePos = new Vector3(0, 0, -5);
        particleEffect.transform.localPosition = origianlParticlePos;

		if(BlessMask != null) {
			// Only the alpha of the start colour is replaced; the prefab's RGB is kept.
			Color c = BlessMask.startColor;
			c.a = BlessMaskAlpha;
			BlessMask.startColor = c;

			Vector3 pos = origianlParticlePos;
			pos.z--;
			BlessMask.transform.localPosition = pos;

		}
	}

	public void SetBlessMask(bool isShow) {
		if(BlessMask != null) {
			isShow = false;
			BlessMask.gameObject.SetActive(isShow);
		}
	}


	public void SetNameVisible(bool isShow) {
		// The config is looked up by item_code to get the ID used in the BS_Name_ key. The level
		// label reads Data.level, which is this same data object.
		Conf.BlessingData data = Conf.BaseConf<Conf.BleesingConfigManager>.Instance.GetHoroscopeData(this.data.item_code);
		if(isShow){
			TxtName.gameObject.SetActive(true);
			TxtName.text = LangMappingKeys.GetString("BS_Name_"+data.ID);
			TxtName.color = getTextColor((int)this.data.quality);
			
			TxtName_Bag.gameObject.SetActive(false);
			TxtLv_Bag.gameObject.SetActive(false);
		}
		else{
			TxtName.gameObject.SetActive(false);

			TxtName_Bag.gameObject.SetActive(true);
			TxtLv_Bag.gameObject.SetActive(true);

			TxtName_Bag.color = getTextColor((int)this.data.quality);
			TxtLv_Bag.color = getTextColor((int)this.data.quality);

			TxtName_Bag.text = LangMappingKeys.GetString("BS_Name_"+data.ID);
			TxtLv_Bag.text = string.Format(LangMappingKeys.IET_PRE_LV, Data.level);
		}
	}
	private Color getTextColor(int quality){
		return BlessingUI.GetBlessingColor(quality);
	}
	public void UpdateItem(BlessingItemData data) {
	}

	public void SetMove(Vector3 targetPos) {
		isMoveOver = false;
		this.targetPos = targetPos;
		currTimeStep = 0;
		// Counts fixed steps; with a fixedDeltaTime of 0.02 s this is about 25 steps. Each step
		// moves an equal share of the x and y distance, and z is not stepped.
		totalMoveTime = (int)(MOVE_TIME/Time.fixedDeltaTime);
		_xStep = (targetPos.x-this.transform.localPosition.x)/(float)totalMoveTime;
		_yStep = (targetPos.y-this.transform.localPosition.y)/(float)totalMoveTime;
	}
	public void Move() {
		if(!isMoveOver) {
			currTimeStep++;
			// The final step snaps to targetPos, including its z, so rounding in the per-step
			// deltas cannot leave the item short.
			if(currTimeStep >= totalMoveTime) {
				isMoveOver = true;
				this.transform.localPosition = targetPos;
			}
			else {
				Vector3 pos = this.transform.localPosition;
				pos.x += _xStep;
				pos.y += _yStep;
				this.transform.localPosition = pos;
			}
		}
	}

	public void SetMouseMove(Transform parent) {
		Vector3 pos = Vector3.zero;
		
		// Remembers the previous parent so a caller can return the item through OriginalParent. It
		// then re-finds UIRoot, because the drag scale depends on the new hierarchy.
		originalParent = dragRoot.transform.parent;
		dragRoot.transform.parent = parent;
		root = NGUITools.FindInParents<UIRoot>(dragRoot.gameObject);
		pos = dragRoot.transform.localPosition;
		// Only z is zeroed, so the item sits flat in its new parent while x and y keep their local
		// values.
		pos.z = 0;
		dragRoot.transform.localPosition = pos;
		setMovingParticle(true);
		
		isDragging = true;
	}
	public void SetMouseMoveOver(Transform parent) {
		// A null parent leaves the item where it is, with dragging still on.
		if(parent == null){
			return;
		}
		dragRoot.transform.parent = parent;
		root = NGUITools.FindInParents<UIRoot>(dragRoot.gameObject);
		Vector3 pos = Vector3.zero;
		// Drops the item at the new parent's origin with z -10, discarding the position reached by
		// the drag.
		pos.z = -10;
		dragRoot.transform.localPosition = pos;
		
		setMovingParticle(false);
		
		isDragging =false;
	}

	public void SetClickEnable(bool isEnable) {
		GetComponent<BoxCollider>().enabled = isEnable;
	}

	public void Clear() {
	}

	/// <summary>
	/// While moving, the effect goes to z -30 and the mask to -31. Otherwise both return to their
	/// init positions, -5 and -6.
	/// </summary>
	private void setMovingParticle(bool isMoving) {
		Vector3 pos = Vector3.zero;
		
		if(isMoving) {
			pos = new Vector3(0, 0, -30);
			if(particleEffect != null) {
				particleEffect.transform.localPosition = pos;
			}
			if(BlessMask != null) {
				pos.z--;
				BlessMask.transform.localPosition = pos;
			}
		}
		else {
			if(particleEffect != null) {
				particleEffect.transform.localPosition = origianlParticlePos;
			}
			if(BlessMask != null) {
				pos = origianlParticlePos;
				pos.z--;
				BlessMask.transform.localPosition = pos;
			}
		}
	}

	public bool IsMoveOver {
		get {
			return isMoveOver;
		}
	}

	public BlessingItemData Data {
		get {
			return data;
		}
		set {
			data = value;
		}
	}

	public Transform OriginalParent {
		get {
			return originalParent;
		}
	}

}
//////////////////////////////////////////////
public class HoroscopeItemEvent:NewBaseEvent {
	/// <summary>
	/// These event names are dispatched by the item itself, by the click pop-up and by the compose
	/// tip.
	/// </summary>
	public HoroscopeItemEvent(string type):base(type){}
	public static string CLICK = "CLICK";
	public static string PRESS = "PRESS";
	public static string RELEASE = "RELEASE";
	public static string SELL = "SELL";
	public static string PICK_UP = "PICK_UP";
	public static string CLICK_BG = "CLICK_BG";

	public static string COMPOSE = "COMPOSE";
	public static string VIP_COMPOSE = "VIP_COMPOSE";

	public static string CLOSE = "CLOSE";
}
