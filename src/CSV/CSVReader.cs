/*
 * Turns CSV text into a grid of strings indexed by column and row, then into one record per data
 * row, keyed by the header line. A record is either a Hashtable or an object whose public fields
 * are filled by reflection. ReadCsvData underlies both forms of ReadCsvDiagram. The generic form
 * passes each row to ReadCellData, which uses GetFieldIndex to find a column for each field and
 * converts the text by the field's type. GetUnitTypeJointArray applies the same conversions to the
 * parts of one split string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Linq;

namespace CSV
{
    public class CSVReader
    {
        //싱글톤
        public static CSVReader Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new CSVReader();
                }
                return sInstance;
            }
        }

        private static CSVReader sInstance = null;
        private CSVReader() { }

        /// <summary>
        /// Splits on '\n' only, and the field pattern never puts '\r' into an unquoted field. Row 0
        /// is the header line, and cells past a line's last field stay null.
        /// </summary>
        public string[,] ReadCsvData(string csvText)
        {
            string[] lines = csvText.Split("\n"[0]);

            // 가로줄*세로줄 grid를 생성
            int width = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                string[] chars = SplitCsvLine(lines[i]);
                width = Mathf.Max(width, chars.Length);
            }
            // The extra column and row are needed because every loop over this grid stops before
            // GetUpperBound. Take 3 lines with at most 4 fields: the grid is 5x4, and those loops
            // read columns 0-3 and rows 0-2, which are exactly the real cells.
            string[,] context = new string[width + 1, lines.Length + 1];


            for (int y = 0; y < lines.Length; ++y)
            {
                string[] chars = SplitCsvLine(lines[y]);
                for (int x = 0; x < chars.Length; ++x)
                {
                    context[x, y] = chars[x];
                    // Collapses the doubled quotes that SplitCsvLine keeps inside quoted fields,
                    // so a""b becomes a"b.
                    context[x, y] = context[x, y].Replace("\"\"", "\"");
                }
            }

            return context;
        }

        /// <summary>
        /// Each match is one field, and a following comma is consumed with it. A field is empty
        /// when a comma or line break comes next, quoted when it may hold commas and doubled quotes
        /// (the outer quotes are stripped), or otherwise a run with no comma or line break. With
        /// ExplicitCapture, the named group x is group 1. For example, a,,"x,y" gives a, an empty
        /// field, and x,y, while an empty line gives no fields.
        /// </summary>
        private string[] SplitCsvLine(string line)
        {
            return (from System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
            @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
            System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
                    select m.Groups[1].Value).ToArray();
        }

        public void DebugOutputGrid(string[,] grid)
        {
            string textOutput = "";
            for (int y = 0; y < grid.GetUpperBound(1); ++y)
            {
                for (int x = 0; x < grid.GetUpperBound(0); ++x)
                {
                    textOutput += grid[x, y];
                    textOutput += "|";
                }
                textOutput += "\n";
            }
            Debug.Log(textOutput);
        }

        /// <summary>
        /// Every row after the header becomes a Hashtable from header cell to cell, skipping
        /// columns whose header is null. Hashtable.Add throws if a header name repeats. Text that
        /// ends in '\n' produces a last row whose values are all null.
        /// </summary>
        public List<Hashtable> ReadCsvDiagram(string csvText, CustomFiledName cParser = null)
        {
            List<Hashtable> ret = new List<Hashtable>();
            
            string[,] grid = ReadCsvData(csvText);
            for (int i = 1; i < grid.GetUpperBound(1); ++i)
            {
                Hashtable ht = new Hashtable();
                for (int j = 0; j < grid.GetUpperBound(0); ++j)
                {
                    if (grid[j, 0] == null) continue;
                    ht.Add(grid[j, 0], grid[j, i]);
                }
                ret.Add(ht);
            }
            return ret;
        }


		/// <summary>
		/// Rows for which ReadCellData returns null are left out, and parse exceptions propagate to
		/// the caller.
		/// </summary>
		public List<T> ReadCsvDiagram<T>(string csvText, CustomFiledName cParser = null) where T :class
		{
			T data = null;
			string[,] grid = null;
			int idx;
			string str = string.Empty;
			int i = 1;

			List<T> ret = null;

			grid = ReadCsvData(csvText);
			ret = new List<T>();

			for (i = 1; i < grid.GetUpperBound(1); ++i)
			{
				data = ReadCellData<T>(grid, i, cParser);
				if (data != null)
				{
					ret.Add(data);
				}	
			}

			return ret;
		}
		
		/// <summary>
		/// T needs a public parameterless constructor. Each public field is matched to a column by
		/// its name, or by what cParser returns for it. A field with no column or an empty cell
		/// keeps its initial value, and field types not listed below are skipped.
		/// </summary>
		public T ReadCellData<T>(string[,] contexts, int cellY, CustomFiledName cParser) where T : class
		{
			int idx = 0;
			T data = null;
			FieldInfo[] fi;
			object objValue = null;
			string str = string.Empty;
			CrucialAttribute crucialAttr = null;
			string fName=string.Empty;
			
			data = Activator.CreateInstance<T>();
			fi = data.GetType().GetFields();
			foreach (FieldInfo fld in fi)
			{	
				fName = fld.Name;
				if (cParser != null)
				{
					fName = cParser(fld);
				}
				
				idx = GetFieldIndex(contexts, fName);
				
				if (idx < 0) continue;
				
				str = contexts[idx, cellY];
				
				if (!string.IsNullOrEmpty(str))
					str = str.Trim();
				
				//결정적 변수가 기본값이라면 로딩 취소
				if (string.IsNullOrEmpty(str))
				{

					// An empty cell in a field marked Crucial discards the whole row: null is
					// returned and the remaining fields are not read.
					crucialAttr = GetCustomAttribute<CrucialAttribute>(fld);
					if (crucialAttr != null)
					{
						data = null;
						break;
					}
				}
				else if (typeof(bool) == fld.FieldType)
				{
					// Any value above 0 is true, so "1" is true, "0" and "-1" are false, and
					// "true" throws FormatException.
					int iVal = int.Parse(str);
					if (iVal > 0) fld.SetValue(data, true);
					else fld.SetValue(data, false);
				}
				else if (typeof(string) == fld.FieldType)
				{
					fld.SetValue(data, str);
				}
				else if (fld.FieldType.IsEnum)
				{
					// Enum.Parse is case-sensitive and accepts either a member name or a numeric
					// value.
					objValue = Enum.Parse(fld.FieldType, str);
					fld.SetValue(data, objValue);
				}
				else if (typeof(int) == fld.FieldType)
				{
					int iVal = int.Parse(str);
					fld.SetValue(data, iVal);
				}
				else if (typeof(CryptoIntVar) == fld.FieldType)
				{
					CryptoIntVar tVal = (CryptoIntVar)int.Parse(str);
					fld.SetValue(data, tVal);
				}
				else if (typeof(CryptoIntDefined) == fld.FieldType)
				{
					CryptoIntDefined tVal = (CryptoIntDefined)int.Parse(str);
					fld.SetValue(data, tVal);
				}
				else if (typeof(float) == fld.FieldType)
				{
					float fVal = float.Parse(str);
					fld.SetValue(data, fVal);
				}
				else if (typeof(CryptoFloatVar) == fld.FieldType)
				{
					CryptoFloatVar tVal = (CryptoFloatVar)float.Parse(str);
					fld.SetValue(data, tVal);
				}
				else if (typeof(CryptoFloatDefined) == fld.FieldType)
				{
					CryptoFloatDefined tVal = (CryptoFloatDefined)float.Parse(str);
					fld.SetValue(data, tVal);
				}
			}
						
			return data;
		}

		/// <summary>
		/// Returns the first header column that equals fName with case sensitivity, or -1 when none
		/// does; a null header cell never matches.
		/// </summary>
		private int GetFieldIndex(string[,] contexts, string fName)
		{
			int i = 0;

			for (i = 0; i < contexts.GetUpperBound(0); ++i)
			{
				if (fName.Equals(contexts[i, 0]))
					return i;
			}

			return -1;
		}


		/// <summary>
		/// Checks only attributes declared on the field itself (inherit is false) and returns the
		/// first one that is a T, or null.
		/// </summary>
		public T GetCustomAttribute<T>(FieldInfo fld) where T : Attribute
		{
			T attr = null;
			object[] attrObj = fld.GetCustomAttributes(false);

			foreach (object obj in attrObj)
			{
				attr = obj as T;
				if (attr != null)
				{
					break;
				}
			}

			return attr;
		}

		/// <summary>
		/// Only fields are copied, matched by name. Source fields that are missing or marked
		/// JointArray are skipped, and if SetValue throws, for example on a type mismatch, that
		/// target field is left unchanged.
		/// </summary>
		public void CopyProperties(System.Object tgtObj, System.Object srcObj )
		{
			FieldInfo[] tgtFlds;
			Type srcTp;
			FieldInfo srcFld;

			tgtFlds = tgtObj.GetType().GetFields();
			srcTp = srcObj.GetType();

			foreach (FieldInfo fld in tgtFlds)
			{
				srcFld = srcTp.GetField(fld.Name);

				if (srcFld == null) continue;
				if (GetCustomAttribute<JointArrayAttribute>(srcFld) != null) continue;
				try
				{
					fld.SetValue(tgtObj, srcFld.GetValue(srcObj));
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Returns null unless IsUnitType accepts T. Empty parts are removed before conversion, so
		/// "1,,2" split on "," gives an int[] of {1, 2}.
		/// </summary>
		public T[] GetUnitTypeJointArray<T>(string cStr, string spStr)
		{
			Array objAry;
			Type elemTp;
			Type arrTp;
			string[] cAry;

			object tObj;
			int i;

			elemTp = typeof(T);

			if (!IsUnitType(elemTp))
			{
				return null;
			}

			arrTp = typeof(T[]);

			cAry = cStr.Split(new string[] { spStr }, StringSplitOptions.RemoveEmptyEntries);

			objAry = Activator.CreateInstance(arrTp, cAry.Length) as Array;

			for (i = 0; i < cAry.Length; ++i)
			{
				tObj = GetUnitType(elemTp, cAry[i]);
				if (tObj == null) continue;
				
				objAry.SetValue(tObj, i);
			}

			return objAry as T[];
		}


		private object GetUnitType(Type rcTp, string tStr)
		{
			int iRet;
			float fRet;

			if (typeof(bool) == rcTp)
			{
				bool bRet = false;
				iRet = int.Parse(tStr);
				if (iRet > 0) bRet = true;
				return bRet;
			}
			else if (typeof(string) == rcTp)
			{
				return tStr;
			}
			else if (typeof(int) == rcTp)
			{
				iRet = int.Parse(tStr);
				return iRet;
			}
			else if (typeof(CryptoIntDefined) == rcTp)
			{
				CryptoIntDefined ciRet = 0;
				ciRet = (CryptoIntDefined)int.Parse(tStr);
				return ciRet;
			}
			else if (typeof(CryptoIntVar) == rcTp)
			{
				CryptoIntVar ciRet = 0;
				ciRet = (CryptoIntVar)int.Parse(tStr);
				return ciRet;
			}
			else if (typeof(float) == rcTp)
			{
				fRet = float.Parse(tStr);
				return fRet;
			}
			else if (typeof(CryptoFloatDefined) == rcTp)
			{
				CryptoFloatDefined cfRet = 0.0f;
				cfRet = (CryptoFloatDefined)float.Parse(tStr);
				return cfRet;
			}
			else if (typeof(CryptoFloatVar) == rcTp)
			{
				CryptoFloatVar cfRet = 0.0f;
				cfRet = (CryptoFloatVar)float.Parse(tStr);
				return cfRet;
			}

			return null;
		}

		private bool IsUnitType(Type tp)
		{
			if ((typeof(bool) == tp) ||
				(typeof(string) == tp) ||
				(typeof(int) == tp) ||
				(typeof(float) == tp) ||
				(typeof(CryptoIntDefined) == tp) ||
				(typeof(CryptoIntVar) == tp) ||
				(typeof(CryptoFloatDefined) == tp) ||
				(typeof(CryptoFloatVar) == tp))
			{
				return true;
			}
			return false;
		}

    }
}
