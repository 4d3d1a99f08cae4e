/*
 * Builds one entry of a debug build menu. Init loads a preview model for an object id, parents it
 * under this entry and labels the entry with the id's localized name; clicking the entry creates
 * that object at the camera center through the active scene manager.
 */
using UnityEngine;

public class DebugBuild : MonoBehaviour
{
    public WOEObjectID mObjectID;
    public UILabel m_Label;

    void Start()
    {}

    public void Init(WOEObjectID objectId)
    {
        mObjectID = objectId;
        // The resource path is built from the enum name, and a missing model only logs while the
        // label is still set.
        Object mObj = Resources.Load("NGUIBuildings/NGUI_" + objectId.ToString(), typeof(GameObject));
        if (mObj != null)
        {
            GameObject m = Instantiate(mObj) as GameObject;
            Transform mT = m.transform;
            mT.parent = gameObject.transform;
            mT.localPosition = new Vector3(0, 0, -0.3f);
            mT.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }
        else
            Debug.Log("No :" + objectId);

        // Ids 501 to 553 read decoration config, 101 to 112 natural config, and anything else
        // building config; a missing entry falls back to the enum name.
        if ((int)objectId > 500 && (int)objectId < 554)
        {
            Conf.DecorationConf m = Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance.GetDecorationData(objectId);
            m_Label.text = m == null ? objectId.ToString() : Conf.LangMappingKeys.GetString(m.name);
        }
        else if ((int)objectId > 100 && (int)objectId < 113)
        {
            Conf.NaturalConf m = Conf.BaseConf<Conf.DecorationNaturalConfManager>.Instance.GetNaturalData(objectId);
            m_Label.text = m == null ? objectId.ToString() : Conf.LangMappingKeys.GetString(m.name);
        }
        else
        {
            Conf.BuildingConf m = Conf.BaseConf<Conf.BuildingConfManager>.Instance.GetData(objectId);
            m_Label.text = m == null ? objectId.ToString() : Conf.LangMappingKeys.GetString(m.name);
        }
    }

    void OnDestroy()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        WOECamera.instance.activeSceneManager.OnCreate(mObjectID, WOECamera.instance.GetCenter());
    }
}
