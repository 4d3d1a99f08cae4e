/*
 * The JSON parsers of the types whose concrete class the data decides. VersionCheckEx registers
 * DeserializeObjectData for ObjectData: a hero id (between HID_Begin and HID_End) gives a HeroData,
 * a unit id (AID_) an AvatarData, a building the data class its building reads (as WOEDataManager's JsonToData
 * makes them for the village: a farm's ResourceCollectorData, the empire castle's GuildCastleData...), any other id a
 * BuildingData, each filled from the same object.
 */
using System;
using System.Collections;
using SgJson;

public class JsonTypesManager
{
    public static object DeserializeObjectData(Hashtable jsData)
    {
        int objectID = Convert.ToInt32(jsData["build_type"]);
        Type tp = typeof(BuildingData);
        if (objectID > (int)WOEObjectID.HID_Begin && objectID < (int)WOEObjectID.HID_End)
        {
            tp = typeof(HeroData);
        }
        else if (objectID >= (int)WOEObjectID.AID_Farmer && objectID <= (int)WOEObjectID.AID_Dragon)
        {
            tp = typeof(AvatarData);
        }
        else
        {
            switch ((WOEObjectID)objectID)
            {
                case WOEObjectID.BID_GoldMine:
                case WOEObjectID.BID_Farm:
                    tp = typeof(ResourceCollectorData);
                    break;
                case WOEObjectID.BID_Barracks:
                case WOEObjectID.BID_DarkOilFactory:
                    tp = typeof(BarracksData);
                    break;
                case WOEObjectID.BID_MilitaryCamp:
                    tp = typeof(MilitaryCampData);
                    break;
                case WOEObjectID.BID_EmpireCastle:
                    tp = typeof(GuildCastleData);
                    break;
                case WOEObjectID.BID_Laboratory:
                    tp = typeof(LaboratoryData);
                    break;
                case WOEObjectID.BID_Hut:
                    tp = typeof(HutData);
                    break;
                case WOEObjectID.TID_Trapper_Time:
                case WOEObjectID.TID_Bomb_Time:
                case WOEObjectID.TID_BigBomb_Time:
                case WOEObjectID.TID_GoldenBomb_Time:
                case WOEObjectID.TID_FireworkBomb_Time:
                case WOEObjectID.TID_GFireworkBomb_Time:
                    tp = typeof(TrapTimeData);
                    break;
                case WOEObjectID.BID_RallyPoint:
                    tp = typeof(RallyPointData);
                    break;
                case WOEObjectID.BID_AlchemyFactory:
                    tp = typeof(AlchemyData);
                    break;
                case WOEObjectID.BID_VipShip:
                    tp = typeof(ShipData);
                    break;
                case WOEObjectID.BID_HellTower:
                    tp = typeof(HellTowerData);
                    break;
                case WOEObjectID.BID_GuardianEagle:
                    tp = typeof(GuardianEagleData);
                    break;
                case WOEObjectID.BID_SlimeTower:
                    tp = typeof(SlimeTowerData);
                    break;
                case WOEObjectID.BID_Dungeon_Castle:
                    tp = typeof(DalsaVan.DungeonCastleData);
                    break;
                case WOEObjectID.BID_Dungeon_HeroRally:
                    tp = typeof(DalsaVan.DungeonHeroRallyData);
                    break;
            }
        }
        return JsonDataReflector.Instance.getObjectFromJsonData(tp, jsData);
    }
}
