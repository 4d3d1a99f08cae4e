/*
 * Holds inspector references to UI widgets, grids and cameras, and exposes the most recently
 * awakened instance through a static field.
 */
using UnityEngine;

public class TutWidgetReference : MonoBehaviour 
{

    public UIWidget m_SOR_BuildButtonSprite;
	public UIWidget m_SOR_DefenseButtonSprite;
	public Transform m_SOR_2ndMenuGrid;
	public UIWidget m_SOR_BuildYesButtonSprite;
	public UIWidget m_SOR_BuildDiamondButtonSprite;
	public UIWidget m_SOR_TrainButtonSprite;
	public Transform m_SOR_TrainTroopCardsGrid;
	public UIWidget m_SOR_TrainDiamondButtonSprite;
	public UIWidget m_SOR_BattleButtonSprite;
	public UIWidget m_SOR_BattleMatchButtonSprite;
	public Transform m_SOR_BattleTroopCardsGrid;
	public UIWidget m_SOR_ResourceButtonSprite;
	public UIWidget m_SOR_EmpireButtonSprite;
    public UICamera[] m_SOR_UICamera;
	public UICamera m_SOR_ObjectUICamera;
    
	public static TutWidgetReference sInstance;

	void Awake()
	{
		// Each Awake overwrites sInstance, so when there are several instances the last one to
		// wake wins; nothing here clears it.
		sInstance = this;
	}
}
