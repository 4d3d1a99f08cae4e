using UnityEngine;

[System.Serializable]
public class WOEItem
{
	public WOEObjectID objectID;
	[System.NonSerialized]
	public int lastBuyTime = 0;
	public int coolDownTime;
	// 옛날에 DB 로 구현한 패치용
	// 서버 데이터와 로컬 데이터를 따로 관리하던 부분으로 기억됨
	// 서버/로컬 데이터 통합 후엔 슬롯 패치가 없어지면서 파괴됨
	// Constructing Remove 의 RemoveMode 부분에서 작동됨
	public bool isDirty = false;
}

public class ItemPredefinedData : ScriptableObject
{
	public WOEItem[] itemData;
}
