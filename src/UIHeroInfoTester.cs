/*
 * A debug panel whose text all goes into one label. addDebugLog appends any line to that label.
 * showHeroInfos appends HP, attack, armor and speed for the first HID_Centurion object on each
 * side of the active scene. onClear empties the label.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用于测试和检查人物的属性的数值，以及攻击属性计算的结果
/// </summary>
public class UIHeroInfoTester : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the most recently awakened panel is the one reached through this field.
    /// </summary>
    public static UIHeroInfoTester sInstance = null;
    public UILabel txtDebug;

    void Awake()
    {
        sInstance = this;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	#region debug helper
	public void addDebugLog(string txt)
	{
        if (null != WOECamera.instance && WOECamera.instance.activeSceneManager is BattleSceneManager)
        {
        }
		txtDebug.text += txt + "\n";
	}
	#endregion
	
	#region private methods
	void showHeroInfos()
	{
        // With no camera there is no scene manager to query, so nothing is written.
        if (null == WOECamera.instance)
            return;

		List<WOEObject> objs = null;
        // The true/false argument selects the side, matching the "Our" and "Enemy" headings
        // written for each result.
        objs = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.HID_Centurion, true);
        Hero hero = null;
		if(objs.Count > 0)
		{
			// The as cast gives null when the first object is not a Hero, and the block is then
			// skipped.
			hero = objs[0] as Hero;
			if( null != hero )
			{
				txtDebug.text += "Our=>HeroInfo:\n";
				txtDebug.text += "HP=>" + hero.totalHP + "\n";
				txtDebug.text += "Attack=>" + hero.attackComponent.damage + "\n";
				txtDebug.text += "Armor=>" + hero.Armor + "\n";
				txtDebug.text += "Speed=>" + hero.Speed + "\n";
			}
		}
		
		objs = WOECamera.instance.activeSceneManager.GetObjectsFromType(WOEObjectID.HID_Centurion, false);
		if(objs.Count > 0)
		{
			hero = objs[0] as Hero;
			if( null != hero )
			{
				txtDebug.text += "Enemy=>HeroInfo:\n";
				txtDebug.text += "HP=>" + hero.totalHP + "\n";
				txtDebug.text += "Attack=>" + hero.attackComponent.damage + "\n";
				txtDebug.text += "Armor=>" + hero.Armor + "\n";
				txtDebug.text += "Speed=>" + hero.Speed + "\n";
			}
		}
	}
    #region debug UI
	void onClear()
	{
		txtDebug.text = string.Empty;
	}
    #endregion
	#endregion
}
