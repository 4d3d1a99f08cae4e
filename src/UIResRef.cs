/*
 * Shows a resource icon and amount. Create instantiates the prefab and stores the type and amount;
 * refresh sets the sprite to GetName of the type and the label to the amount.
 */
using System;
using UnityEngine;


public class UIResRef : MonoBehaviour {

    public LotteryAssets.ResType res = LotteryAssets.ResType.Food;

    public  UISprite    resIcon;
    public  UILabel     txtNumber;
    private int         stack;

    public void refresh()
    {
        resIcon.spriteName = EnumExAttribute.GetName(res);
        txtNumber.text = String.Empty + stack;
    }

    public static UIResRef Create(LotteryAssets.ResType res, int num)
    {
        PrefabAssets assRef = PrefabAssets.Instance;
        UIResRef itemRef = null;
        itemRef = Instantiate<UIResRef>(assRef.prefabUIResRef);
        itemRef.res = res;
        itemRef.stack = num;

        return itemRef;
    }
}
