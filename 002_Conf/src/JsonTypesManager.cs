/*
 * The JSON parsers of the types whose concrete class the data decides. VersionCheckEx registers
 * DeserializeObjectData for ObjectData: a hero id (between HID_Begin and HID_End) gives a HeroData,
 * a unit id (AID_) an AvatarData, any other id a BuildingData, each filled from the same object.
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
        return JsonDataReflector.Instance.getObjectFromJsonData(tp, jsData);
    }
}
