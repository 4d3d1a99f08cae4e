/*
 * Reorders the bag: only items placed in the Bag are ranked, each one's position is rewritten to
 * its rank counting from 0, and every item whose position changed is marked Moved. The default
 * ranking compares category weight first, then equipment by part, quality, level requirement and
 * level, or other items by quality and stack, all from highest to lowest. A weight-based ranking
 * is also kept, scoring each item from its config type, quality, part and level.
 */
using System;
using System.Collections.Generic;

public class GameInvSort
{
	private class BagSort
	{
		public Inv.Item itRef;
		public int weight;
	}
	
	public GameInvSort() {}
	
	private static GameInvSort _instance = null;
	
	/// <summary>
	/// Created on first read and reused after that.
	/// </summary>
	public static GameInvSort Instance
	{
		get
		{
			if( _instance == null )
				_instance = new GameInvSort();
			
			return _instance;
		}
	}
	
	public void sortBagRefs(BagItemData bagIts)
	{
		int i = 0;
        
        bool layoutPos = false;
        
        // 动态布局
        if( layoutPos )
        {
            BagSort one = null;
    		List<BagSort> sorts = new List<BagSort>();
    
    		// 计算权重并保存.
    		addItemsToSortList( sorts, bagIts.items );
    		
    		// 排序.
    		sorts.Sort(sortByWeight);
    		
    		// 重新设置位置.
    		for( i = 0; i < sorts.Count; i++)
    		{
    			if( (int)sorts[i].itRef.position != i )
    			{
    				sorts[i].itRef.position = i;
    				sorts[i].itRef.OpType = Inv.Item.CType.Moved;
    			}
    		}
        }
        // 默认器材顺序布局
        else
        {
            List<Inv.Item> items = new List<Inv.Item>();
            foreach (Inv.Item tmp_item in bagIts.items)
            {
                // Items outside the bag are left out of the ranking and keep their positions.
                if ( tmp_item.place == Inv.Item.InTheBag )
                    items.Add(tmp_item);
            }
            
            items.Sort(sortByItem);
            for (i = 0; i < items.Count; i ++)
            {
                // Only items whose position differs from their rank are written and marked Moved,
                // so unchanged items keep their previous OpType.
                if (i != items[i].position)
                {
                    items[i].position = i;
                    items[i].OpType = Inv.Item.CType.Moved;
                }
            }
        }
	}
	
	// 计算权重并保存.
	private void addItemsToSortList<T> (List<BagSort> sorts, List<T> srcArr) where T : Inv.Item
	{
		BagSort tmpSort = null;
		
		foreach( Inv.Item it in srcArr )
		{
			if( it.place != Inv.Item.InTheBag )
				continue;
			
			tmpSort = new BagSort();
			
			tmpSort.itRef = it;
			
			tmpSort.weight = calculateItemWeight(tmpSort);
			
			sorts.Add(tmpSort);
		}
	}
	
	// 计算权重.
	private int calculateItemWeight(BagSort bSort)
	{
		// The type tests run in order, so the first matching config type sets the base, and a
		// config matching none starts from 0. For example, with equipmentWeight 1000,
		// qualityWeight 100, partWeight 10, quality 3, part 2 and level 5, the score is
		// 1000+300+20+5=1325.
		int val = 0;
		ItemAssets asset = ItemAssets.Instance;
		if( bSort.itRef.ItCf is Conf.ConsumableConf )
		{
			val = asset.consumableWeight;
		}
		else if( bSort.itRef.ItCf is Conf.RedPacketConf )
		{
            Conf.RedPacketConf redPktCf = bSort.itRef.ItCf as Conf.RedPacketConf;
            
            val = redPktCf.sort_weight;
		}
		else if( bSort.itRef.ItCf is Conf.EquipmentConf )
		{
			val = asset.equipmentWeight;
		}
		else if( bSort.itRef.ItCf is ItemConfig )
		{
			val = asset.decomposerWeight;
		}

		val += asset.qualityWeight * ( (int)bSort.itRef.ItCf.quality );
		
		if( bSort.itRef.ItCf is Conf.EquipmentConf )
		{
			val += ( ( int )(bSort.itRef.ItCf as Conf.EquipmentConf).part ) * asset.partWeight;
				
			val += (int)bSort.itRef.level;
		}

		return val;
	}

	// 物品权重排序.
	private int sortByWeight( BagSort one, BagSort two )
	{
		// Higher weight comes first; equal weights return 0, and List.Sort is not stable, so the
		// relative order of tied items is not kept.
		if( one.weight > two.weight )
			return -1;
		else if( one.weight < two.weight )
			return 1;
		else
			return 0;
	}
    
    private int sortByItem(Inv.Item one, Inv.Item two)
    {
        int oneWeight = 0;
        int twoWeight = 0;
        oneWeight = ItemAssets.Instance.CategoryWeight(one.ItCf);
        twoWeight = ItemAssets.Instance.CategoryWeight(two.ItCf);
        // Higher category weight sorts first; weights 5 and 3 give 3-5=-2, which places the
        // weight-5 item ahead.
        if (oneWeight != twoWeight)
            return twoWeight - oneWeight;
        
        // With equal category weight, the config type of one alone picks the tie-break chain.
        if (one.ItCf is Conf.EquipmentConf)
            return sortEquipment(one, two);
        
        return sortMaterial(one, two);
    }
    
    private int sortEquipment(Inv.Item one, Inv.Item two)
    {
        int result = 0;
        result = sortPart(one, two);
        if (result != 0) return result;
        result = sortQuality(one, two);
        if (result != 0) return result;
        // A higher level requirement comes first, then a higher item level.
        result = (int)(two.ItCf as Conf.EquipmentConf).level_requirement - (int)(one.ItCf as Conf.EquipmentConf).level_requirement;
        if (result != 0) return result;
        result = (int)two.level - (int)one.level;
        return result;
    }
    
    private int sortMaterial(Inv.Item one, Inv.Item two)
    {
        int result = 0;
        result = sortQuality(one, two);
        if (result != 0) return result;
        // Among items of equal quality, larger stacks come first.
        return (int)two.stack - (int)one.stack;
    }
    
    private int sortQuality(Inv.Item one, Inv.Item two)
    {
        return (int)two.ItCf.quality - (int)one.ItCf.quality;
    }
    
    private int sortPart(Inv.Item one, Inv.Item two)
    {
        Conf.EquipmentConf node_1 = null;
        Conf.EquipmentConf node_2 = null;
        node_1 = one.ItCf as Conf.EquipmentConf;
        node_2 = two.ItCf as Conf.EquipmentConf;
        return (int)node_2.part - (int)node_1.part;
    }
}
