using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace Sns
{
    ///<summary>
    /// JSON text to and from the game's data: an object is a Hashtable, an array an ArrayList, a number
    /// a double, then string, bool and null.
    ///<summary>
    internal class NSSnsJson
    {
        Dictionary<string, Delegate> mParsers = new Dictionary<string, Delegate>();

        ///<summary>
        /// A value whose type has this name is handed to the parser first and its result written.
        ///<summary>
        public void registerParser(string tName, Delegate dlg)
        {
            mParsers[tName] = dlg;
        }

        public string encode(object obj)
        {
            StringBuilder sb = new StringBuilder();
            write(sb, obj);
            return sb.ToString();
        }

        ///<summary>
        /// Null when the text is no JSON.
        ///<summary>
        public object decode(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(str))
                {
                    return read(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        object read(JsonElement el)
        {
            switch (el.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable hs = new Hashtable();
                    foreach (JsonProperty p in el.EnumerateObject())
                    {
                        hs[p.Name] = read(p.Value);
                    }
                    return hs;
                case JsonValueKind.Array:
                    ArrayList arr = new ArrayList();
                    foreach (JsonElement e in el.EnumerateArray())
                    {
                        arr.Add(read(e));
                    }
                    return arr;
                case JsonValueKind.Number:
                    return el.GetDouble();
                case JsonValueKind.String:
                    return el.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        void write(StringBuilder sb, object obj)
        {
            Delegate parser;
            if (obj != null && mParsers.TryGetValue(obj.GetType().Name, out parser))
            {
                obj = parser.DynamicInvoke(obj);
            }

            if (obj == null)
            {
                sb.Append("null");
            }
            else if (obj is string)
            {
                writeString(sb, (string)obj);
            }
            else if (obj is bool)
            {
                sb.Append((bool)obj ? "true" : "false");
            }
            else if (obj is Enum)
            {
                sb.Append(Convert.ToInt64(obj, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (obj is float || obj is double)
            {
                double d = Convert.ToDouble(obj, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d))
                {
                    d = 0;
                }
                sb.Append(obj is float ? ((float)d).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture));
            }
            else if (obj is IConvertible && obj.GetType().IsPrimitive)
            {
                sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
            }
            else if (obj is IDictionary)
            {
                IDictionary dict = (IDictionary)obj;
                bool first = true;
                sb.Append('{');
                foreach (DictionaryEntry de in dict)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    writeString(sb, Convert.ToString(de.Key, CultureInfo.InvariantCulture));
                    sb.Append(':');
                    write(sb, de.Value);
                }
                sb.Append('}');
            }
            else if (obj is IEnumerable)
            {
                bool first = true;
                sb.Append('[');
                foreach (object e in (IEnumerable)obj)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    write(sb, e);
                }
                sb.Append(']');
            }
            else
            {
                writeString(sb, obj.ToString());
            }
        }

        void writeString(StringBuilder sb, string str)
        {
            sb.Append('"');
            foreach (char c in str)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
