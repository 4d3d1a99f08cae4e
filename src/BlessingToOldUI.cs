/*
 * Appends blessing bonuses in green to the older building, soldier and hero info panels. For an
 * id, it asks BlessingItemManager for the level value and the per flag of the first matching item
 * of type 1 (damage) or 2 (HP). It adds that value after the label's current text, with a percent
 * sign when per is 1 and without one when per is 0. A label is left alone when no item matches,
 * because GetItemInfo then returns an empty string. Each call appends to the existing text, so
 * calling twice on the same panel shows the bonus twice.
 */
using UnityEngine;
using System;
using Conf;
/// <summary>
/// 祝福丢到旧控件上
/// </summary>
public class BlessingToOldUI : MonoBehaviour
{
    public BlessingToOldUI()
	{

    }
	// Use this for initialization
	void Start () 
	{	    
	}
	
	// Update is called once per frame
	void Update () 
	{	    
	}

    //丢到旧的上面去,先预留一个接口
    public void addToBuildingInfo(int id, string healIcon, string attIcon)
    {
        // Without includeInactive, GetComponentsInChildren skips inactive children, so hidden bars
        // get no bonus.
        BuildingInfoAttriBar[] bars = transform.GetComponentsInChildren<BuildingInfoAttriBar>();
        UILabel lbInfo = null;
        string oldStr = string.Empty;
        string newStr = string.Empty;
        string blessingVal = string.Empty;

        int per = 0;
        foreach (BuildingInfoAttriBar bar in bars)
        {
            lbInfo = bar.description;
            oldStr = lbInfo.text;

            // Bars are told apart by their icon sprite: the heal icon takes the type 2 HP bonus,
            // the attack icon takes the type 1 bonus, and other bars are left unchanged.
            if (string.Equals(bar.icon.spriteName, healIcon))
            {
                blessingVal = BlessingItemManager.Instance.GetItemInfo(id.ToString(), BlessingItemManager.ItemPlace.InBuilding, 2);
                if (!string.IsNullOrEmpty(blessingVal))
                {
                    per = int.Parse(BlessingItemManager.Instance.GetItemPre(id.ToString(), BlessingItemManager.ItemPlace.InBuilding, 2));
                    if (per == 1)
                    {
                        // A value of 20 with per 1 appends "    ( + 20% )" after the NGUI color
                        // tag.
                        newStr = "[00FF00]    ( + " + blessingVal + "% )";
                    }
                    else if (per == 0)
                    {
                        newStr = "[00FF00]    ( + " + blessingVal + " )";
                    }

                    lbInfo.text = oldStr + newStr;
                    // Turns on NGUI encoding so the color tag is read as formatting and not shown
                    // as text.
                    lbInfo.supportEncoding = true;
                }
            }
            else if (string.Equals(bar.icon.spriteName, attIcon))
            {
                blessingVal = BlessingItemManager.Instance.GetItemInfo(id.ToString(), BlessingItemManager.ItemPlace.InBuilding, 1);
                if (!string.IsNullOrEmpty(blessingVal))
                {
                    per = int.Parse(BlessingItemManager.Instance.GetItemPre(id.ToString(), BlessingItemManager.ItemPlace.InBuilding, 1));
                    if (per == 1)
                    {
                        newStr = "[00FF00]    ( + " + blessingVal + "% )";
                    }
                    else if (per == 0)
                    {
                        newStr = "[00FF00]    ( + " + blessingVal + " )";
                    }

                    lbInfo.text = oldStr + newStr;
                    lbInfo.supportEncoding = true;
                }
            }
        }
    }

    /// <summary>
    /// Uses the TrainingInfoUI on the same GameObject: the damage label gets the type 1 bonus and
    /// the HP label gets the type 2 bonus.
    /// </summary>
    public void addToSoldierInfo(int id)
    {
        TrainingInfoUI info = gameObject.GetComponent<TrainingInfoUI>();
        UILabel lbInfo = null;
        string oldStr = string.Empty;
        string newStr = string.Empty;
        string blessingVal = BlessingItemManager.Instance.GetItemInfo(id.ToString(), BlessingItemManager.ItemPlace.InArmy, 1);
        int per = 0;
        if (!string.IsNullOrEmpty(blessingVal))
        {
            per = int.Parse(BlessingItemManager.Instance.GetItemPre(id.ToString(), BlessingItemManager.ItemPlace.InArmy, 1));
            lbInfo = info.m_Damage;
            oldStr = lbInfo.text;
            if (per == 1)
            {
                newStr = "[00FF00]    ( + " + blessingVal + "% )";
            }
            else if (per == 0)
            {
                newStr = "[00FF00]    ( + " + blessingVal + " )";
            }

            lbInfo.text = oldStr + newStr;
            lbInfo.supportEncoding = true;
        }

        blessingVal = BlessingItemManager.Instance.GetItemInfo(id.ToString(), BlessingItemManager.ItemPlace.InArmy, 2);
        if (!string.IsNullOrEmpty(blessingVal))
        {
            per = int.Parse(BlessingItemManager.Instance.GetItemPre(id.ToString(), BlessingItemManager.ItemPlace.InArmy, 2));
            lbInfo = info.m_Hp;
            oldStr = lbInfo.text;
            if (per == 1)
            {
                newStr = "[00FF00]    ( + " + blessingVal + "% )";
            }
            else if (per == 0)
            {
                newStr = "[00FF00]    ( + " + blessingVal + " )";
            }

            lbInfo.text = oldStr + newStr;
            lbInfo.supportEncoding = true;
        }
    }

    /// <summary>
    /// Works like the soldier version on the HeroInfoUI labels, with a shorter format. It leaves
    /// supportEncoding as the label already has it.
    /// </summary>
    public void addToHeroInfo(int id)
    {
        HeroInfoUI hInfo = gameObject.GetComponent<HeroInfoUI>();
        UILabel lbInfo = null;
        string oldStr = string.Empty;
        string newStr = string.Empty;
        string blessingVal = BlessingItemManager.Instance.GetItemInfo(id.ToString(), BlessingItemManager.ItemPlace.InHero, 1);
        int per = 0;
        if (!string.IsNullOrEmpty(blessingVal))
        {
            per = int.Parse(BlessingItemManager.Instance.GetItemPre(id.ToString(), BlessingItemManager.ItemPlace.InHero, 1));
            lbInfo = hInfo.damageAppend;
            oldStr = lbInfo.text;
            if (per == 1)
            {
                newStr = "[00FF00] (+ " + blessingVal + "%)";
            }
            else if (per == 0)
            {
                newStr = "[00FF00] (+ " + blessingVal + ")";
            }
            lbInfo.text = oldStr + newStr;
        }
        blessingVal = BlessingItemManager.Instance.GetItemInfo(id.ToString(), BlessingItemManager.ItemPlace.InHero, 2);
        if (!string.IsNullOrEmpty(blessingVal))
        {
            per = int.Parse(BlessingItemManager.Instance.GetItemPre(id.ToString(), BlessingItemManager.ItemPlace.InHero, 2));
            lbInfo = hInfo.hpAppend;
            oldStr = lbInfo.text;
            if (per == 1)
            {
                newStr = "[00FF00] (+ " + blessingVal + "%)";
            }
            else if (per == 0)
            {
                newStr = "[00FF00] (+ " + blessingVal + ")";
            }
            lbInfo.text = oldStr + newStr;
        }
    }
}
