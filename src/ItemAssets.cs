/*
 * The bag's designer settings: its capacities and the gem price of more cells, the decompose
 * countdown per item, the sorting weights of the item categories, and the text color of each item
 * quality. Loaded once through GameDataLoader as ItemAssets.
 */
using UnityEngine;

public class ItemAssets : ScriptableObject
{
    public const string RES_NAME = "ItemAssets";
    private static ItemAssets _instance = null;
    public static ItemAssets Instance
    {
        get
        {
            if (null == _instance)
            {
                _instance = GameDataLoader.Load<ItemAssets>(RES_NAME);
            }

            return _instance;
        }
    }

    // 背包格子
    public int defaultCapacity = 40;
    public int maxCapacity = 200;
    public int unlockCells = 5;
    public int firstGem = 10;
    public int cellGem = 10;

    // 分解每件道具的倒计时(秒)
    public int unitCountDown = 60;

    // 排序权重
    public int equipmentWeight = 1000;
    public int consumableWeight = 500;
    public int decomposerWeight = 100;
    public int qualityWeight = 100;
    public int partWeight = 10;

    // 品质颜色, 按EConfig.QType排列
    public Color[] qualityColors = new Color[] { Color.white, Color.green, Color.blue, new Color(0.64f, 0.21f, 0.93f), new Color(1f, 0.5f, 0f) };

    public Color getQualityColor(ItemConfig itCf)
    {
        int idx = (int)itCf.quality;
        if (idx < 0 || idx >= qualityColors.Length)
        {
            return Color.white;
        }
        return qualityColors[idx];
    }

    /// <summary>
    /// The sorting weight of an item's category: red packets carry their own, equipment and
    /// consumables theirs, and every other item the decomposer weight.
    /// </summary>
    public int CategoryWeight(ItemConfig itCf)
    {
        if (itCf is Conf.RedPacketConf)
        {
            return (itCf as Conf.RedPacketConf).sort_weight;
        }
        if (itCf is Conf.EquipmentConf)
        {
            return equipmentWeight;
        }
        if (itCf is Conf.ConsumableConf)
        {
            return consumableWeight;
        }
        return decomposerWeight;
    }
}
