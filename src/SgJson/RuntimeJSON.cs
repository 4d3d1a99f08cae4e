/*
 * The game's JSON text codec. jsonDecode turns JSON text into Hashtable (objects), ArrayList
 * (arrays), string, double (every number), bool and null; it returns null for text that is not
 * JSON. jsonEncode writes such values back, and also any IDictionary, IEnumerable, number type,
 * char and enum (as its number).
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace SgJson
{
    public class RuntimeJSON
    {
        #region jsonDecode(string json)
        /// <summary>
        /// Decodes JSON text.
        /// </summary>
        /// <returns>Hashtable, ArrayList, string, double, bool or null; null when the text is malformed.</returns>
        /// <param name="json">Json.</param>
        public static object jsonDecode(string json)
        {
            if (json == null)
            {
                return null;
            }

            int index = 0;
            bool success = true;
            object value = ParseValue(json, ref index, ref success);
            if (success)
            {
                SkipWhite(json, ref index);
                success = index == json.Length;
            }
            return success ? value : null;
        }
        #endregion

        #region jsonEncode(object json)
        /// <summary>
        /// Encodes a value as JSON text.
        /// </summary>
        /// <returns>The JSON text, or null when a value cannot be written.</returns>
        /// <param name="json">Json.</param>
        public static string jsonEncode(object json)
        {
            StringBuilder builder = new StringBuilder();
            bool success = SerializeValue(json, builder);
            return success ? builder.ToString() : null;
        }
        #endregion

        #region decoding
        private static void SkipWhite(string json, ref int index)
        {
            while (index < json.Length && char.IsWhiteSpace(json[index]))
            {
                index++;
            }
        }

        private static object ParseValue(string json, ref int index, ref bool success)
        {
            SkipWhite(json, ref index);
            if (index >= json.Length)
            {
                success = false;
                return null;
            }

            char c = json[index];
            if (c == '{')
            {
                return ParseObject(json, ref index, ref success);
            }
            if (c == '[')
            {
                return ParseArray(json, ref index, ref success);
            }
            if (c == '"')
            {
                return ParseString(json, ref index, ref success);
            }
            if (c == '-' || (c >= '0' && c <= '9'))
            {
                return ParseNumber(json, ref index, ref success);
            }
            if (string.CompareOrdinal(json, index, "true", 0, 4) == 0)
            {
                index += 4;
                return true;
            }
            if (string.CompareOrdinal(json, index, "false", 0, 5) == 0)
            {
                index += 5;
                return false;
            }
            if (string.CompareOrdinal(json, index, "null", 0, 4) == 0)
            {
                index += 4;
                return null;
            }

            success = false;
            return null;
        }

        private static Hashtable ParseObject(string json, ref int index, ref bool success)
        {
            Hashtable table = new Hashtable();
            index++;
            SkipWhite(json, ref index);
            if (index < json.Length && json[index] == '}')
            {
                index++;
                return table;
            }

            while (success)
            {
                SkipWhite(json, ref index);
                if (index >= json.Length || json[index] != '"')
                {
                    success = false;
                    break;
                }
                string key = ParseString(json, ref index, ref success);
                SkipWhite(json, ref index);
                if (!success || index >= json.Length || json[index] != ':')
                {
                    success = false;
                    break;
                }
                index++;
                object value = ParseValue(json, ref index, ref success);
                if (!success)
                {
                    break;
                }
                table[key] = value;

                SkipWhite(json, ref index);
                if (index < json.Length && json[index] == ',')
                {
                    index++;
                    continue;
                }
                if (index < json.Length && json[index] == '}')
                {
                    index++;
                    return table;
                }
                success = false;
            }
            return null;
        }

        private static ArrayList ParseArray(string json, ref int index, ref bool success)
        {
            ArrayList array = new ArrayList();
            index++;
            SkipWhite(json, ref index);
            if (index < json.Length && json[index] == ']')
            {
                index++;
                return array;
            }

            while (success)
            {
                object value = ParseValue(json, ref index, ref success);
                if (!success)
                {
                    break;
                }
                array.Add(value);

                SkipWhite(json, ref index);
                if (index < json.Length && json[index] == ',')
                {
                    index++;
                    continue;
                }
                if (index < json.Length && json[index] == ']')
                {
                    index++;
                    return array;
                }
                success = false;
            }
            return null;
        }

        private static string ParseString(string json, ref int index, ref bool success)
        {
            StringBuilder builder = new StringBuilder();
            index++;
            while (index < json.Length)
            {
                char c = json[index++];
                if (c == '"')
                {
                    return builder.ToString();
                }
                if (c != '\\')
                {
                    builder.Append(c);
                    continue;
                }
                if (index >= json.Length)
                {
                    break;
                }

                c = json[index++];
                switch (c)
                {
                    case '"': builder.Append('"'); break;
                    case '\\': builder.Append('\\'); break;
                    case '/': builder.Append('/'); break;
                    case 'b': builder.Append('\b'); break;
                    case 'f': builder.Append('\f'); break;
                    case 'n': builder.Append('\n'); break;
                    case 'r': builder.Append('\r'); break;
                    case 't': builder.Append('\t'); break;
                    case 'u':
                        int code;
                        if (index + 4 > json.Length
                            || !int.TryParse(json.Substring(index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        {
                            success = false;
                            return null;
                        }
                        builder.Append((char)code);
                        index += 4;
                        break;
                    default:
                        success = false;
                        return null;
                }
            }

            success = false;
            return null;
        }

        private static object ParseNumber(string json, ref int index, ref bool success)
        {
            int start = index;
            while (index < json.Length && "0123456789+-.eE".IndexOf(json[index]) >= 0)
            {
                index++;
            }

            double number;
            if (!double.TryParse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                success = false;
                return null;
            }
            return number;
        }
        #endregion

        #region encoding
        private static bool SerializeValue(object value, StringBuilder builder)
        {
            if (value == null)
            {
                builder.Append("null");
            }
            else if (value is string || value is char)
            {
                SerializeString(value.ToString(), builder);
            }
            else if (value is bool)
            {
                builder.Append((bool)value ? "true" : "false");
            }
            else if (value is Enum)
            {
                builder.Append(Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            else if (value is float)
            {
                builder.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is double)
            {
                builder.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value.GetType().IsPrimitive || value is decimal)
            {
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (value is IDictionary)
            {
                IDictionary table = (IDictionary)value;
                bool first = true;
                builder.Append('{');
                foreach (DictionaryEntry entry in table)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    SerializeString(entry.Key.ToString(), builder);
                    builder.Append(':');
                    if (!SerializeValue(entry.Value, builder))
                    {
                        return false;
                    }
                    first = false;
                }
                builder.Append('}');
            }
            else if (value is IEnumerable)
            {
                bool first = true;
                builder.Append('[');
                foreach (object item in (IEnumerable)value)
                {
                    if (!first)
                    {
                        builder.Append(',');
                    }
                    if (!SerializeValue(item, builder))
                    {
                        return false;
                    }
                    first = false;
                }
                builder.Append(']');
            }
            else
            {
                return false;
            }
            return true;
        }

        private static void SerializeString(string str, StringBuilder builder)
        {
            builder.Append('"');
            foreach (char c in str)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\b': builder.Append("\\b"); break;
                    case '\f': builder.Append("\\f"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            builder.Append('"');
        }
        #endregion
    }
}
