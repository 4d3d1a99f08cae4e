/*
 * Keeps a lazily created single instance holding position and scale records keyed by string ID,
 * read from the JSON text asset BlessingEffect/BlessingEdit under Resources. GetData and SaveData
 * each call LoadFile on first use. After that they work only on the in-memory list. SaveData
 * updates or appends a record, and GetData falls back to a default record when an ID is missing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Conf;

public class BlessingBagUIEdit
{
    #region DATA_STRUCT

    private static BlessingBagUIEdit _instance;


    public class BlessingUIEditData
    {
        /// <summary>
        /// IDs are stored as strings, so GetData matches an int ID through its ToString form, for
        /// example 12 matches "12".
        /// </summary>
        public string ID = string.Empty;
        public int PosX;
        public int PosY;
        public int ScaleX;
        public int ScaleY;
    }

    #endregion

    #region INIT

    List<BlessingUIEditData> listData;

    public static BlessingBagUIEdit instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BlessingBagUIEdit();
            }
            return _instance;
        }
    }


    /// <summary>
    /// Copies the fields into the stored record rather than keeping the caller's object, so later
    /// edits to the argument don't leak into the list. Only the first record with a matching ID is
    /// updated.
    /// </summary>
    public void SaveData(BlessingUIEditData data)
    {
        if (listData == null)
        {
            // load file
            LoadFile();
        }


        bool findData = false;
        foreach (BlessingUIEditData _data in listData)
        {
            if (string.Equals(data.ID, _data.ID))
            {
                findData = true;
                _data.PosX = data.PosX;
                _data.PosY = data.PosY;
                _data.ScaleX = data.ScaleX;
                _data.ScaleY = data.ScaleY;

                break;
            }
        }

        if (!findData)
        {
            // 不存在的情况下不用考虑多语种共存的情况下的数据保存问题
            BlessingUIEditData newData = new BlessingUIEditData();

            newData.ID = data.ID;
            newData.PosX = data.PosX;
            newData.PosY = data.PosY;
            newData.ScaleX = data.ScaleX;
            newData.ScaleY = data.ScaleY;
            listData.Add(newData);
        }
    }

    /// <summary>
    /// A missing ID yields a fresh record at position 0,0 with scale 70 by 70. That record is not
    /// added to the list, so repeated calls return separate objects until SaveData stores one.
    /// </summary>
    public BlessingUIEditData GetData(int id)
    {
        if (listData == null)
        {
            // load file
            LoadFile();
        }

        BlessingUIEditData _data = null;
        foreach (BlessingUIEditData data in listData)
        {
            if (string.Equals(data.ID, id.ToString()))
            {
                _data = data;
                break;
            }
        }

        if (_data == null)
        {
            _data = new BlessingUIEditData();
            _data.ID = id.ToString();

            _data.PosX = 0;
            _data.PosY = 0;
            _data.ScaleX = 70;
            _data.ScaleY= 70;
        }

        return _data;
    }

    #endregion

    #region SAVE

    public void SaveFile()
    {
        if (listData == null)
        {
            return;
        }
    }

    #endregion


    #region LOAD
    public void LoadFile()
    {
        TextAsset jsonAsset = Resources.Load("BlessingEffect/BlessingEdit") as TextAsset;
        // A missing asset still leaves an empty list, so the callers' foreach loops have something
        // to iterate and later calls don't reload.
        if (jsonAsset == null)
        {
            listData = new List<BlessingUIEditData>();
            return;
        }
        string text = jsonAsset.text;
        ArrayList json = NSSnsProxy.Instance.jsonDecode(text) as ArrayList;
        // The decoded JSON array is mapped by reflection into BlessingUIEditData objects.
        listData = SgJson.JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<BlessingUIEditData>>(json);
    }


    #endregion
}
