/*
 * Copies configuration objects to and from CSV text by reflecting over their public fields. Export
 * builds a title row and writes one row per element of each object's collection of U, repeating
 * the outer values on every row. Titles are the key column in the dictionary overload, then the
 * caller's titles, then outer scalar fields, then fields of collection element types. Import
 * parses CSV rows into hashtables keyed by title, matches each row to a dictionary value by a key
 * field, overwrites its scalar fields and rebuilds its U collection from all rows with that key.
 * The singleton keeps one piece of state, mKeyLv, which names the column that export fills with a
 * 1-based row index.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CSV;

namespace DalsaVan
{
    public class AssetDataReader
    {
        public const string KeyLv   = "level";
        /// <summary>
        /// The dictionary export sets this and nothing resets it. A later ExportAssetToCsv&lt;T&gt;
        /// call on the singleton therefore numbers whichever column that export named, or level if
        /// none has run.
        /// </summary>
        private string mKeyLv       = KeyLv;

        #region Singleton-instance

        private AssetDataReader() { }

        private static AssetDataReader sInstance = null;
        public static AssetDataReader Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new AssetDataReader();
                }

                return sInstance;
            }
        }

        #endregion

        #region export to csv api
        /// <summary>
        /// Titles are the caller's list followed by T's own fields. Each item passes through
        /// ExportOneAssetDatas with U equal to T, so an item only yields several rows when it has
        /// an array or list field of T.
        /// </summary>
        public void ExportAssetToCsv<T>(string prefixName, T[] srcLst, List<string> seqTitles)
        {
            // === 写入title
            List<string> titles = new List<string>();
            titles.AddRange(seqTitles);
            this.FillTypeTitles(titles, typeof(T));
            
            // === 写入内容
            List<List<string>> contexts = new List<List<string>>();
            foreach (T singleData in srcLst)
            {
                List<List<string>> newCtxs = this.ExportOneAssetDatas<T>(titles, singleData);
                contexts.AddRange(newCtxs);
            }
            
            this.WriteContextToFile(prefixName, titles, contexts);
        }

        /// <summary>
        /// Only dictionary values that IsValidObject accepts are exported, and FillAllTitles
        /// applies the same filter, so titles and rows come from the same set. The key column is
        /// always first: key level with seqTitles [name] gives titles that begin [level, name].
        /// </summary>
        public void ExportAssetToCsv<K, V, U>(
            string prefixName,
            Dictionary<K, V> dict,
            List<string> seqTitles,
            string key,
            string flag = null,
            bool useFlag = false)
        {
            this.mKeyLv = key;
            // 标志：强制部分title出现在前两列，方便修改值
            List<string> titles = new List<string>();            
            titles.Add(this.mKeyLv);
            titles.AddRange(seqTitles);
            this.FillAllTitles(titles, dict, flag, useFlag);
            
            // === 写入内容
            List<List<string>> contexts = new List<List<string>>();
            foreach(KeyValuePair<K,V> kvp in dict)
            {
                Type vType = kvp.Value.GetType();
                if (!this.IsValidObject(vType, flag, useFlag))
                {
                    continue;
                }

                List<List<string>> newCtxs = this.ExportOneAssetDatas<U>(titles, kvp.Value);
                contexts.AddRange(newCtxs);
            }

            this.WriteContextToFile(prefixName, titles, contexts);
        }

        #endregion

        #region import from csv api

        /// <summary>
        /// Each row with a non-null value under keyName becomes a new T, made through its
        /// parameterless constructor and filled by FillSingleAssetData. Rows without the key
        /// column, or with a null key, are dropped. The key value itself only decides whether the
        /// row is kept.
        /// </summary>
        public List<T> LoadAssetFromCsv<T>(string keyName)
        {
            string csvPath = string.Empty;
            if (string.IsNullOrEmpty(csvPath))
            {
                return null;
            }

            // === 从文件获取数据
            List<object> contexts = new List<object>();
            string temp = File.ReadAllText(csvPath);
            List<Hashtable> tars = CSVReader.Instance.ReadCsvDiagram(File.ReadAllText(csvPath));
            List<T> lstFiledData = new List<T>();

            for (int ii = 0; ii < tars.Count; ++ii)
            {
                // key值为自己的名字，用来查询数据
                string kVal = string.Empty;
                Hashtable tmpHash = tars[ii];
                if (tmpHash.ContainsKey(keyName))
                {
                    if (null == tmpHash[keyName])
                    {
                        continue;
                    }
                    kVal = tmpHash[keyName].ToString();
                }
                else
                {
                    continue;
                }

                // === 构建简单类型对象
                T newFiled = System.Activator.CreateInstance<T>();
                this.FillSingleAssetData(newFiled, tmpHash);

                lstFiledData.Add(newFiled);
            }

            return lstFiledData;
        }

        /// <summary>
        /// Rows are applied in file order. The first row matched to a target clears its U
        /// collection. Every row, including that first one, then appends one new element and
        /// overwrites the scalar fields, so the last row for a key wins. Rows keyed 1, 1, 2 leave
        /// target 1 with two elements and target 2 with one.
        /// </summary>
        public void LoadAssetFromCsv<K, V, U>(Dictionary<K,V> dict, string keyName)
        {
            string csvPath = string.Empty;
            if (string.IsNullOrEmpty(csvPath))
            {
                return;
            }

            // === 从文件获取数据
            List<object> contexts = new List<object>();
            string temp = File.ReadAllText(csvPath);
            List<Hashtable> tars = CSVReader.Instance.ReadCsvDiagram(File.ReadAllText(csvPath));
            for (int ii = 0; ii < tars.Count; ++ii)
            {
                // key值为自己的名字，用来查询数据
                string kVal = string.Empty;
                Hashtable tmpHash = tars[ii];
                if (tmpHash.ContainsKey(keyName))
                {
                    if (null == tmpHash[keyName] )
                    {
                        continue;
                    }
                    kVal = tmpHash[keyName].ToString();
                }
                else
                {
                    continue;                
                }

                object tgtObj = this.GetTargetObjectByKey<K, V>(dict, keyName, kVal);

                if (null == tgtObj)
                {
                    continue;
                }

                this.FillSingleAssetData(tgtObj, tmpHash);
                // A target without a matching collection field still has its scalar fields updated
                // by the fill above.
                FieldInfo upFld = this.GetUpgradeField<U>(tgtObj);
                if (null == upFld)
                {
                    continue;
                }
                
                // === 是第一次遍历到此目标 - 要先清空目标数据
                if (contexts.IndexOf(tgtObj) == -1)
                {
                    contexts.Add(tgtObj);
                    // Clearing must happen before the fill below, or it would remove the element
                    // built from this first row.
                    this.ClearUpgradeAssetData<U>(upFld, tgtObj);
                }

                // === 填充数据
                this.FillUpgradeAssetData<U>(upFld, tgtObj, tmpHash);
            }
        
        }

        #endregion


        #region private methods

        #region eport to csv parts

        /// <summary>
        /// 填充全部的title，包括数组类型的
        /// </summary>
        /// <param name="titles">list<string></string></param>
        private void FillAllTitles<K, V>(List<string> titles, Dictionary<K, V> dict, string flag, bool useFlag)
        {
            // === 先加入基类的字段，保证在前边
            foreach (KeyValuePair<K, V> kvp in dict)
            {
                Type typeOfKvp = kvp.Value.GetType();
                if (!this.IsValidObject(typeOfKvp, flag, useFlag))
                {
                    continue;
                }

                // The first pass adds only scalar outer fields. It skips constants, arrays,
                // generic collections, names already present and HideInInspector fields, so a
                // field found on several value types gets one column.
                FieldInfo[] outerFields = typeOfKvp.GetFields();
                foreach (FieldInfo fl in outerFields)
                {
                    // 常量
                    if (fl.IsLiteral
                        || fl.FieldType.IsArray
                        || fl.FieldType.IsGenericType)
                    {
                        continue;
                    }

                    // 有相同的
                    if (titles.Contains(fl.Name))
                    {
                        continue;
                    }

                    // 需要隐藏的
                    if ((null != WOEUtility.GetCustomAttribute<HideInInspector>(fl)))
                    {
                        continue;
                    }
                    titles.Add(fl.Name);
                }
            }
            
            // === 加入所有的数组类型的内部类字段
            foreach (KeyValuePair<K, V> kvp in dict)
            {
                // This second pass runs after all scalar columns are placed, so every collection
                // element field lands to their right. Each array or generic field adds the fields
                // of its element type or first type argument, not only the U collection.
                Type typeOfKvp = kvp.Value.GetType();
                if (!this.IsValidObject(typeOfKvp, flag, useFlag))
                {
                    continue;
                }

                FieldInfo[] outerFields = typeOfKvp.GetFields();
                foreach (FieldInfo fl in outerFields)
                {
                    if (fl.FieldType.IsArray)
                    {
                        this.FillTypeTitles(titles, fl.FieldType.GetElementType());
                    }
                    else if (fl.FieldType.IsGenericType)
                    {
                        this.FillTypeTitles(titles, fl.FieldType.GetGenericArguments()[0]);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one row per element of the object's U collection, or a single row when that
        /// collection is missing or empty. In each row the cells start empty and the mKeyLv column
        /// gets jj + 1. Outer fields, then element jj's fields, write into their columns, so a
        /// later write to the same column replaces an earlier one. Three elements give rows
        /// numbered 1, 2 and 3, each repeating the outer values.
        /// </summary>
        private List<List<string>> ExportOneAssetDatas<U>(List<string> titles, object bld)
        {
            int ii          = 0;    // title的索引
            int jj          = 0;    // 数组的索引
            int uLen        = 0;    // 内部类对象长度 
            List<List<string>> rowCtxes = new List<List<string>>();
            // ICollection supplies Count and CopyTo; a value that is not one leaves uLen at 0 and
            // produces a single row.
            ICollection upgradeData  = this.GetUpgradeData<U>(bld) as ICollection;    // 内部类

            if (null != upgradeData)
            {
                uLen = upgradeData.Count;
            }

            // 至少填充1次
            do
            {
                List<string>    rowCtx = new List<string>();
                
                // === 初始化context的每一项
                for (int kk = 0; kk < titles.Count; ++kk)
                {
                    rowCtx.Add(string.Empty);
                }

                // === 等级数据（单独处理）
                ii  = titles.IndexOf(this.mKeyLv);
                if (-1 != ii)
                {
                    rowCtx[ii] = (jj + 1).ToString();
                }
                
                // === 外部类字段
                this.ReadObjectFields(titles, rowCtx, bld);
                
                // === 内部类字段
                if (jj < uLen)
                {
                    // For each row the collection is copied into a fresh U array, so element jj
                    // can be read by index whether it came from an array or a list.
                    Array tmpCol = Array.CreateInstance(typeof(U), upgradeData.Count);
                    upgradeData.CopyTo(tmpCol, 0);
                    this.ReadObjectFields(titles, rowCtx, tmpCol.GetValue(jj));
                }
                
                // === 填充
                rowCtxes.Add(rowCtx);
                ++jj;

            } while (jj < uLen);

            return rowCtxes;
        }

        /// <summary>
        /// 获取需要拆分的的成员对象内容
        /// </summary>
        private object GetUpgradeData<U>(object bld)
        {
            // Null when the object has no matching collection field or that field is unset.
            object tgtObj   = null;
            FieldInfo tgtfl = this.GetUpgradeField<U>(bld);

            if (null != tgtfl)
            {
                tgtObj = tgtfl.GetValue(bld);
            }

            return tgtObj;
        }

        /// <summary>
        /// 查找tgtObj类对象中第一个类型与U相同或者是其子类的字段
        /// </summary>
        private FieldInfo GetUpgradeField<U>(object bld)
        {
            FieldInfo tgtfl  = null;
            Type objType    = typeof(U);
            // Only public fields are scanned, in reflection order, and the first match wins.
            // Arrays are tested by element type and generic types by their first type argument, so
            // a List<U>, a U[] or a collection of a subclass of U all qualify.
            FieldInfo[] fl = bld.GetType().GetFields();
            foreach (FieldInfo finfo in fl)
            {
                // === 过滤条件
                if (!finfo.FieldType.IsArray
                    && !finfo.FieldType.IsGenericType)
                {
                    continue;
                }

                Type arrTy = finfo.FieldType.GetElementType();
                if (finfo.FieldType.IsGenericType)
                {
                    arrTy   = finfo.FieldType.GetGenericArguments()[0];
                }
                // === find current type
                if (arrTy == objType
                    || arrTy.IsSubclassOf(objType))
                {
                    tgtfl = finfo;
                    break;
                }
            }
            
            return tgtfl;
        }

        private void WriteContextToFile(string prefixName, List<string> titles, List<List<string>> contexts)
        {
            // The name is the prefix plus a minute-resolution timestamp, written relative to the
            // working directory. Two exports with the same prefix in the same minute overwrite
            // each other.
            var fileName   = prefixName+System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
            var csvSavePath = fileName + ".csv";

            if (string.IsNullOrEmpty(csvSavePath))
            {
                return;
            }

            string rowCtx           = string.Empty;
            StringBuilder newCon    = new StringBuilder();
            // === 填充第一行：title 
            rowCtx  = string.Join(",", titles.ToArray());

            // Titles are joined without quoting; only field values are escaped, in
            // ReadObjectFields.
            newCon.Append(rowCtx);
            newCon.Append("\n");

            // === 填充每行
            foreach (var context in contexts)
            {
                // Each row was created with one cell per title, so every line has the same column
                // count as the header.
                rowCtx  = string.Join(",", context.ToArray());

                newCon.Append(rowCtx);
                newCon.Append("\n");
            }

            // === 写入文件
            File.WriteAllText(csvSavePath, newCon.ToString());
        }

        /// <summary>
        /// 获取类中的所有属性的内容依次填充到rowCtx中的对应位置
        /// </summary>
        private void ReadObjectFields(List<string> titles, List<string> rowCtx, object srcObj)
        {
            int ii                      = 0;    // title的索引
            // Writes only public scalar fields that are not HideInInspector and whose name is a
            // title. Other cells keep what earlier passes wrote.
            FieldInfo[] fl              = srcObj.GetType().GetFields();
            // === 简单类型
            foreach (FieldInfo finfo in fl)
            {
                // 复杂类型的忽略
                if (finfo.FieldType.IsArray
                    || finfo.FieldType.IsGenericType)
                {
                    continue;
                }

                // 需要隐藏的
                if ((null != WOEUtility.GetCustomAttribute<HideInInspector>(finfo)))
                {
                    continue;
                }
                
                ii  = titles.IndexOf(finfo.Name);
                if (-1 != ii)
                {
                    object val      = finfo.GetValue(srcObj);
                    string sVal     = (null == val) ? string.Empty : val.ToString();
                    // Applies CSV quoting: a value with a comma, quote or line break is wrapped in
                    // quotes and its inner quotes are doubled, so a,"b becomes "a,""b".
                    if (sVal.Contains(",") || sVal.Contains("\"") || sVal.Contains("\n") || sVal.Contains("\r"))
                    {
                        sVal        = "\"" + sVal.Replace("\"", "\"\"") + "\"";
                    }

                    rowCtx[ii]  = sVal;
                }
            }
        }

        private void FillTypeTitles(List<string> titles, Type arrType)
        {
            // Adds a column for each public field of a class type, skipping names already present,
            // constants and HideInInspector fields; structs add nothing.
            FieldInfo[] innerFields = arrType.GetFields();
            
            // 字段display类->class，非display类->struct
            if (!arrType.IsClass)
            {
                return;
            }

            // CryptoIntDefined and CryptoFloatDefined are excluded as well, so their inner fields
            // never become columns.
            if (typeof(CryptoIntDefined) == arrType
                || typeof(CryptoFloatDefined) == arrType)
            {
                return;
            }

            foreach (FieldInfo fl in innerFields)
            {
                // 有相同的
                if (titles.Contains(fl.Name))
                {
                    continue;
                }
                // 常量
                if (fl.IsLiteral)
                {
                    continue;
                }

                // 需要隐藏的
                if ((null != WOEUtility.GetCustomAttribute<HideInInspector>(fl)))
                {
                    continue;
                }

                titles.Add(fl.Name);
            }

        }

        #endregion


        #region import from csv parts

        /// <summary>
        /// With no flag every type passes. Otherwise useFlag sets the sense: true keeps only types
        /// with a public field named flag, false keeps only types without one. Flag upgradeData
        /// with useFlag false selects just the values that lack that field.
        /// </summary>
        private bool IsValidObject(Type tgtType, string flag, bool useFlag)
        {
            if (string.IsNullOrEmpty(flag))
            {
                return true;
            }

            FieldInfo[] fls = tgtType.GetFields();
            foreach (FieldInfo fl in fls)
            {
                if (fl.Name.Equals(flag))
                {
                    if (useFlag)
                    {
                        return true;
                    }

                    return false;
                }
            }

            return !useFlag;
        }

        private object GetTargetObjectByKey<K,V>(Dictionary<K,V> dict, string key, string kVal)
        {
        
            // Returns the first value, in dictionary order, whose public field named key prints
            // the same as kVal; an int field holding 3 matches "3". Values without that field are
            // skipped, and null means nothing matched.
            foreach (KeyValuePair<K, V> tmp in dict)
            {
                V tmpVal                = tmp.Value;
                FieldInfo tgtlvlfl      = tmpVal.GetType().GetField(key);

                if (null == tgtlvlfl)
                {
                    continue;
                }

                // 找到对应表格中的那一行数据
                if (kVal != tgtlvlfl.GetValue(tmp.Value).ToString())
                {
                    continue;
                }

                // 填充读入的表格中的数据
                return tmp.Value;
            }

            return null;
        }

        private void FillSingleAssetData(object tgtObj, System.Collections.Hashtable data)
        {
            // Sets each public field that has a non-empty cell of the same name and is not
            // HideInInspector, parsing the text by field type. Empty cells leave the current value
            // untouched, and unsupported field types are ignored. A cell that fails to parse
            // throws and stops the whole load.
            FieldInfo[] tgtFlds = tgtObj.GetType().GetFields();
            foreach (FieldInfo fl in tgtFlds)
            {
                // 获取当前的title
                string val = string.Empty;
                if (data.ContainsKey(fl.Name))
                {
                    val = data[fl.Name].ToString();
                }

                // title不存在，继续
                if (string.IsNullOrEmpty(val))
                {
                    continue;
                }

                // 需要隐藏的
                if ((null != WOEUtility.GetCustomAttribute<HideInInspector>(fl)))
                {
                    continue;
                }
                
                // 为当前字段赋值
                // bool
                if (typeof(bool) == fl.FieldType)
                {
                    bool bVal = bool.Parse(val);
                    fl.SetValue(tgtObj, bVal );
                }
                // string
                else if (typeof(string) == fl.FieldType)
                {
                    fl.SetValue(tgtObj, val);
                }
                // enum
                else if (fl.FieldType.IsEnum)
                {
                    // Enum.Parse accepts the member name as export writes it, and also a numeric
                    // string.
                    object eVal = System.Enum.Parse(fl.FieldType, val);
                    fl.SetValue(tgtObj, eVal);
                }
                // int
                else if (typeof(int) == fl.FieldType)
                {
                    int iVal = int.Parse(val);
                    fl.SetValue(tgtObj, iVal);
                }
                else if (typeof(CryptoIntVar) == fl.FieldType)
                {
                    // The crypto wrappers are assigned from the parsed int or float through their
                    // conversion from the plain type.
                    CryptoIntVar ciVal = int.Parse(val);
                    fl.SetValue(tgtObj, ciVal);
                }
                else if (typeof(CryptoIntDefined) == fl.FieldType)
                {
                    CryptoIntDefined cidVal = int.Parse(val);
                    fl.SetValue(tgtObj, cidVal);
                }
                // float
                else if (typeof(float) == fl.FieldType)
                {
                    float fVal = float.Parse(val);
                    fl.SetValue(tgtObj, fVal);
                }
                else if (typeof(CryptoFloatVar) == fl.FieldType)
                {
                    CryptoFloatVar cfVal = float.Parse(val);
                    fl.SetValue(tgtObj, cfVal);
                }
                else if (typeof(CryptoFloatDefined) == fl.FieldType)
                {
                    CryptoFloatDefined cfdVal = float.Parse(val);
                    fl.SetValue(tgtObj, cfdVal);
                }
            }
        }

        private void ClearUpgradeAssetData<U>(FieldInfo upFld, object tgtObj)
        {
            if (null == upFld)
            {
                return;
            }

            // list，为保证对象的引用关系，使用clear方法而非重新new一个列表
            if (upFld.FieldType.IsArray)
            {
                // Arrays are replaced with a new zero-length array of the element type, so any
                // other reference to the old array keeps its contents.
                Type arrTy      = upFld.FieldType.GetElementType();
                System.Array tmpArr = System.Array.CreateInstance(arrTy, 0);
                upFld.SetValue(tgtObj, tmpArr);
            }
            else if (upFld.FieldType.IsGenericType)
            {
                // Clear is invoked on the current list instance, so the list must already exist.
                MethodInfo cFunc    = upFld.FieldType.GetMethod("Clear");
                object tmpVal       = upFld.GetValue(tgtObj);
                cFunc.Invoke(tmpVal, null);
            }
        }

        private void FillUpgradeAssetData<U>(FieldInfo upFld, object tgtObj, System.Collections.Hashtable data)
        {
            if (null == upFld)
            {
                return;
            }

            object upObj    = upFld.GetValue(tgtObj);

            // A null collection field gets no element from this row.
            if (null == upObj) 
            {
                return;
            }

            Type objType    = upObj.GetType();
            // === only support array and generic collection
            if (!objType.IsArray
                && !objType.IsGenericType)
            {
                return;
            }
            Type arrTy = objType.GetElementType();
            if (objType.IsGenericType)
            {
                arrTy   = objType.GetGenericArguments()[0];
            }

            // The element type needs a parameterless constructor for Activator.CreateInstance; the
            // new element is filled from the same row as its parent.
            object tmpPlnCnt    = System.Activator.CreateInstance(arrTy);

            this.FillSingleAssetData(tmpPlnCnt, data);

            if (objType.IsArray)
            {
                System.Array tmpList    = upObj as System.Array;
                // Arrays cannot grow, so each row copies the old elements into an array one longer
                // and puts the new element last. Length 2 becomes 3, with the row's element at
                // index 2.
                System.Array newList    = System.Array.CreateInstance(arrTy, tmpList.Length + 1);

                System.Array.Copy(tmpList, newList, tmpList.Length);
                newList.SetValue(tmpPlnCnt, newList.Length - 1);
                upFld.SetValue(tgtObj, newList);
            }
            else
            {
                // Lists receive the element through their reflected Add, so the same list instance
                // is kept.
                MethodInfo mtd  = upFld.FieldType.GetMethod("Add");
                object tmpVal   = upFld.GetValue(tgtObj);
                mtd.Invoke(tmpVal, new object[]{tmpPlnCnt});
            }
        }

        #endregion

        #endregion

    }
}
