/*
 * The JSON parsers of the types whose concrete class the data decides. VersionCheckEx registers
 * DeserializeObjectData for ObjectData: a hero id (between HID_Begin and HID_End) gives a HeroData,
 * a unit id (AID_) an AvatarData, a building the data class its building reads, as WOEDataManager's JsonToData
 * makes them for the village (WOEUtility.GetBuildingData's class: a farm's ResourceCollectorData, the empire castle's
 * GuildCastleData...; the dungeon's hero rally its DungeonHeroRallyData), each filled from the same object.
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
        else if ((WOEObjectID)objectID == WOEObjectID.BID_Dungeon_HeroRally)
        {
            tp = typeof(DalsaVan.DungeonHeroRallyData);
        }
        else
        {
            tp = WOEUtility.GetBuildingData((WOEObjectID)objectID).GetType();
        }
        return JsonDataReflector.Instance.getObjectFromJsonData(tp, jsData);
    }
}
