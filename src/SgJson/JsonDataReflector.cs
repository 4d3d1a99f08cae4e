/*
 * Maps decoded JSON (Hashtable, ArrayList, string, double, bool) onto the game's data classes and
 * back, by public field name. A field's JSON key is the field name, or the name its ServerName
 * attribute gives (download name when reading, upload name when writing). IgnoreField keeps a
 * field out of both directions, IgnoreNull treats its marker text as no value, IgnoreDefault leaves
 * a default value out of the upload. A key missing from the data, or a null value, leaves the
 * field as it was. Types with an implicit conversion from or to a number (CryptoIntVar,
 * CryptoFloatVar ...) are read and written as that number, enums as their number; a string field
 * given a JSON object or array keeps its JSON text. A parser
 * registered for a type builds every object of exactly that type. A value that cannot be
 * converted leaves its field untouched and is reported to the exception listeners. As in the CSV
 * reader, an object whose Crucial field has no value is not built (null), and fields marked
 * JointArray are not copied from object to object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace SgJson
{
    public class JsonDataReflector
    {
        #region delegates
        /// <summary>
        /// Builds an object of the registered type from its JSON object.
        /// </summary>
        public delegate object CustomParser(Hashtable jsData);

        /// <summary>
        /// Receives a conversion fault: its message and stack trace.
        /// </summary>
        public delegate void ExceptionListener(string logString, string stackTrace);
        #endregion

        #region Instance
        private static JsonDataReflector sInstance = null;

        public static JsonDataReflector Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new JsonDataReflector();
                }
                return sInstance;
            }
        }
        #endregion

        private Dictionary<Type, CustomParser> mParsers = new Dictionary<Type, CustomParser>();
        private ExceptionListener mExceptionListeners = null;

        private JsonDataReflector()
        {
        }

        #region parsers and listeners
        public void RegisterCustomParser(Type tp, CustomParser parser)
        {
            mParsers[tp] = parser;
        }

        public void UnregisterCustomParser(Type tp)
        {
            mParsers.Remove(tp);
        }

        public void AddExceptionListener(ExceptionListener listener)
        {
            mExceptionListeners -= listener;
            mExceptionListeners += listener;
        }

        public void RemoveExceptionListener(ExceptionListener listener)
        {
            mExceptionListeners -= listener;
        }
        #endregion

        #region from json
        /// <summary>
        /// Builds a T from a JSON object; null data gives default(T).
        /// </summary>
        public T getCustomObjectFromJsonData<T>(Hashtable jsData)
        {
            object obj = getObjectFromJsonData(typeof(T), jsData);
            if (obj == null)
            {
                return default(T);
            }
            return (T)obj;
        }

        /// <summary>
        /// Builds an object of type tp from a JSON object; null data gives null.
        /// </summary>
        public object getObjectFromJsonData(Type tp, Hashtable jsData)
        {
            if (jsData == null)
            {
                return null;
            }
            return FromJson(tp, jsData);
        }

        /// <summary>
        /// Builds a collection (List&lt;X&gt;, X[] ...) of type T from a JSON array; null data gives default(T).
        /// </summary>
        public T getCustomGenericObjectFromArray<T>(ArrayList jsArr)
        {
            if (jsArr == null)
            {
                return default(T);
            }
            return (T)FromJson(typeof(T), jsArr);
        }

        /// <summary>
        /// Sets the fields of tgt from the keys of hs that name them; other fields keep their values.
        /// </summary>
        public void CopySameFieldsFromHastable(object tgt, Hashtable hs)
        {
            if (tgt == null || hs == null)
            {
                return;
            }
            FillObject(tgt, hs);
        }

        /// <summary>
        /// Tells whether value counts as no value for the field: null, or the marker of its IgnoreNull attribute.
        /// </summary>
        public bool IsNull(FieldInfo fld, object value)
        {
            if (value == null)
            {
                return true;
            }
            IgnoreNullAttribute attr = Attribute.GetCustomAttribute(fld, typeof(IgnoreNullAttribute)) as IgnoreNullAttribute;
            if (attr != null && attr.IsNull(value))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region to json
        /// <summary>
        /// Writes the public fields of obj into a JSON object.
        /// </summary>
        public Hashtable getJsonDataFromObject(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            return ToJson(obj) as Hashtable;
        }

        /// <summary>
        /// Writes the elements of a collection into a JSON array.
        /// </summary>
        public ArrayList getArrayFromGenericObject(object lst)
        {
            IEnumerable items = lst as IEnumerable;
            if (items == null)
            {
                return null;
            }
            ArrayList ret = new ArrayList();
            foreach (object item in items)
            {
                ret.Add(ToJson(item));
            }
            return ret;
        }

        public ArrayList getArrayFromGenericObject<T>(T lst)
        {
            return getArrayFromGenericObject((object)lst);
        }
        #endregion

        #region CopySamePropertyValue(object src, object tgt)
        /// <summary>
        /// Copies the public fields of src into the fields of tgt that have the same name and a fitting type.
        /// </summary>
        public void CopySamePropertyValue(object src, object tgt)
        {
            if (src == null || tgt == null)
            {
                return;
            }

            Type tgtTp = tgt.GetType();
            foreach (FieldInfo srcFld in src.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (Attribute.IsDefined(srcFld, typeof(CSV.JointArrayAttribute)))
                {
                    continue;
                }
                FieldInfo tgtFld = tgtTp.GetField(srcFld.Name, BindingFlags.Public | BindingFlags.Instance);
                if (tgtFld == null || tgtFld.IsInitOnly || !tgtFld.FieldType.IsAssignableFrom(srcFld.FieldType))
                {
                    continue;
                }
                tgtFld.SetValue(tgt, srcFld.GetValue(src));
            }
        }
        #endregion

        #region field names
        private static bool IsIgnored(FieldInfo fld)
        {
            return fld.IsStatic || fld.IsLiteral || fld.IsInitOnly || Attribute.IsDefined(fld, typeof(IgnoreFieldAttribute));
        }

        private static string DownloadName(FieldInfo fld)
        {
            ServerNameAttribute attr = Attribute.GetCustomAttribute(fld, typeof(ServerNameAttribute)) as ServerNameAttribute;
            if (attr != null)
            {
                return attr.DownloadName;
            }
            global::ServerNameAttribute gAttr = Attribute.GetCustomAttribute(fld, typeof(global::ServerNameAttribute)) as global::ServerNameAttribute;
            if (gAttr != null)
            {
                return gAttr.DownloadName;
            }
            return fld.Name;
        }

        private static string UploadName(FieldInfo fld)
        {
            ServerNameAttribute attr = Attribute.GetCustomAttribute(fld, typeof(ServerNameAttribute)) as ServerNameAttribute;
            if (attr != null)
            {
                return attr.UploadName;
            }
            global::ServerNameAttribute gAttr = Attribute.GetCustomAttribute(fld, typeof(global::ServerNameAttribute)) as global::ServerNameAttribute;
            if (gAttr != null)
            {
                return gAttr.UploadName;
            }
            return fld.Name;
        }

        private static bool IsDefault(FieldInfo fld, object value)
        {
            IgnoreDefaultAttribute attr = Attribute.GetCustomAttribute(fld, typeof(IgnoreDefaultAttribute)) as IgnoreDefaultAttribute;
            if (attr != null && attr.IsDefault(value))
            {
                return true;
            }
            global::IgnoreDefaultAttribute gAttr = Attribute.GetCustomAttribute(fld, typeof(global::IgnoreDefaultAttribute)) as global::IgnoreDefaultAttribute;
            if (gAttr != null && gAttr.IsDefault(value))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region reading
        /// <summary>
        /// Sets the fields of tgt from hs; false when a field marked Crucial finds no value, in
        /// which case the object is not to be used.
        /// </summary>
        private bool FillObject(object tgt, Hashtable hs)
        {
            foreach (FieldInfo fld in tgt.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (IsIgnored(fld))
                {
                    continue;
                }
                string key = DownloadName(fld);
                object value = hs.ContainsKey(key) ? hs[key] : null;
                if (IsNull(fld, value))
                {
                    if (Attribute.IsDefined(fld, typeof(CSV.CrucialAttribute)))
                    {
                        return false;
                    }
                    continue;
                }

                try
                {
                    fld.SetValue(tgt, FromJson(fld.FieldType, value));
                }
                catch (Exception e)
                {
                    ReportException(tgt.GetType().Name + "." + fld.Name + ": " + e.Message, e);
                }
            }
            return true;
        }

        private object FromJson(Type tp, object value)
        {
            if (value == null)
            {
                return tp.IsValueType ? Activator.CreateInstance(tp) : null;
            }

            Type nullable = Nullable.GetUnderlyingType(tp);
            if (nullable != null)
            {
                tp = nullable;
            }

            CustomParser parser;
            if (value is Hashtable && mParsers.TryGetValue(tp, out parser))
            {
                return parser((Hashtable)value);
            }
            if (tp == typeof(object) || tp == typeof(Hashtable) || tp == typeof(ArrayList))
            {
                return value;
            }
            if (tp == typeof(string))
            {
                if (value is Hashtable || value is ArrayList)
                {
                    // A column that holds JSON of its own, parsed later from its text.
                    return RuntimeJSON.jsonEncode(value);
                }
                if (value is double && Math.Floor((double)value) == (double)value && Math.Abs((double)value) < 1e17)
                {
                    // Whole numbers (ids) keep all their digits.
                    return ((long)(double)value).ToString(CultureInfo.InvariantCulture);
                }
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (tp.IsEnum)
            {
                if (value is string)
                {
                    return Enum.Parse(tp, (string)value, true);
                }
                return Enum.ToObject(tp, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (tp == typeof(bool))
            {
                if (value is string)
                {
                    string str = (string)value;
                    double num;
                    if (double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out num))
                    {
                        return num != 0;
                    }
                    return bool.Parse(str);
                }
                return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
            }
            if (tp.IsPrimitive || tp == typeof(decimal))
            {
                return ToNumber(tp, value);
            }

            MethodInfo conv = FindConversion(tp, tp, false);
            if (conv != null)
            {
                Type srcTp = conv.GetParameters()[0].ParameterType;
                return conv.Invoke(null, new object[] { FromJson(srcTp, value) });
            }

            ArrayList arr = value as ArrayList;
            if (arr != null)
            {
                return FromJsonArray(tp, arr);
            }

            Hashtable hs = value as Hashtable;
            if (hs != null)
            {
                return FromJsonObject(tp, hs);
            }

            if (tp.IsInstanceOfType(value))
            {
                return value;
            }
            throw new InvalidCastException("cannot convert " + value.GetType().Name + " to " + tp.Name);
        }

        private static object ToNumber(Type tp, object value)
        {
            string str = value as string;
            if (str != null)
            {
                str = str.Trim();
                if (tp == typeof(float) || tp == typeof(double) || tp == typeof(decimal))
                {
                    return Convert.ChangeType(double.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture), tp, CultureInfo.InvariantCulture);
                }
                long lv;
                if (long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out lv))
                {
                    return Convert.ChangeType(lv, tp, CultureInfo.InvariantCulture);
                }
                value = double.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
            }

            if ((value is double || value is float) && tp != typeof(float) && tp != typeof(double) && tp != typeof(decimal))
            {
                // Whole numbers: the fraction is cut off, as NSSnsEvent.jsToInt does.
                value = Math.Truncate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, tp, CultureInfo.InvariantCulture);
        }

        private object FromJsonArray(Type tp, ArrayList arr)
        {
            if (tp.IsArray)
            {
                Type elemTp = tp.GetElementType();
                Array ret = Array.CreateInstance(elemTp, arr.Count);
                for (int i = 0; i < arr.Count; i++)
                {
                    ret.SetValue(FromJson(elemTp, arr[i]), i);
                }
                return ret;
            }

            Type itemTp = ItemType(tp);
            IList lst = Activator.CreateInstance(tp, true) as IList;
            if (lst == null || itemTp == null)
            {
                throw new InvalidCastException("cannot convert an array to " + tp.Name);
            }
            foreach (object item in arr)
            {
                lst.Add(FromJson(itemTp, item));
            }
            return lst;
        }

        private object FromJsonObject(Type tp, Hashtable hs)
        {
            if (typeof(IDictionary).IsAssignableFrom(tp))
            {
                IDictionary dict = Activator.CreateInstance(tp, true) as IDictionary;
                Type[] args = tp.IsGenericType ? tp.GetGenericArguments() : new Type[] { typeof(object), typeof(object) };
                foreach (DictionaryEntry entry in hs)
                {
                    dict[FromJson(args[0], entry.Key)] = FromJson(args[1], entry.Value);
                }
                return dict;
            }
            if (tp.IsAbstract || tp.IsInterface)
            {
                throw new InvalidCastException("cannot build the abstract type " + tp.Name);
            }

            object obj = Activator.CreateInstance(tp, true);
            return FillObject(obj, hs) ? obj : null;
        }

        private static Type ItemType(Type tp)
        {
            for (Type t = tp; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return t.GetGenericArguments()[0];
                }
            }
            if (typeof(IList).IsAssignableFrom(tp))
            {
                return typeof(object);
            }
            return null;
        }

        /// <summary>
        /// An implicit or explicit operator of tp that converts from (toPlain false) or to (toPlain
        /// true) a number, string or bool.
        /// </summary>
        private static MethodInfo FindConversion(Type tp, Type owner, bool toPlain)
        {
            if (tp.IsPrimitive || tp == typeof(string) || tp.IsEnum)
            {
                return null;
            }
            foreach (MethodInfo mi in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (mi.Name != "op_Implicit" && mi.Name != "op_Explicit")
                {
                    continue;
                }
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length != 1)
                {
                    continue;
                }
                Type plain = toPlain ? mi.ReturnType : ps[0].ParameterType;
                Type own = toPlain ? ps[0].ParameterType : mi.ReturnType;
                if (own == tp && (plain.IsPrimitive || plain == typeof(string)))
                {
                    return mi;
                }
            }
            return null;
        }
        #endregion

        #region writing
        private object ToJson(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            Type tp = obj.GetType();
            if (obj is string || obj is bool || tp.IsPrimitive || obj is decimal)
            {
                return obj;
            }
            if (obj is Enum)
            {
                return Convert.ToInt32(obj, CultureInfo.InvariantCulture);
            }

            MethodInfo conv = FindConversion(tp, tp, true);
            if (conv != null)
            {
                return conv.Invoke(null, new object[] { obj });
            }

            IDictionary dict = obj as IDictionary;
            if (dict != null)
            {
                Hashtable ret = new Hashtable();
                foreach (DictionaryEntry entry in dict)
                {
                    ret[Convert.ToString(ToJson(entry.Key), CultureInfo.InvariantCulture)] = ToJson(entry.Value);
                }
                return ret;
            }
            if (obj is IEnumerable)
            {
                return getArrayFromGenericObject(obj);
            }

            Hashtable hs = new Hashtable();
            foreach (FieldInfo fld in tp.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (IsIgnored(fld))
                {
                    continue;
                }
                object value = fld.GetValue(obj);
                if (value == null || IsDefault(fld, value))
                {
                    continue;
                }
                hs[UploadName(fld)] = ToJson(value);
            }
            return hs;
        }
        #endregion

        private void ReportException(string logString, Exception e)
        {
            if (mExceptionListeners != null)
            {
                mExceptionListeners(logString, e.StackTrace ?? string.Empty);
            }
        }
    }
}
