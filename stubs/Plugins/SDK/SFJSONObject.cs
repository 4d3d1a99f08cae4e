// Stand-in for the Yijie SDK (SFOnlineHelper): SFJSONObject, the JSON object its calls and callbacks carry; it keeps its keys and values in order and reads and writes them as JSON.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

public class SFJSONObject
{
    readonly List<KeyValuePair<string, object>> mPairs = new List<KeyValuePair<string, object>>();

    public SFJSONObject() { }

    /// <summary>Reads a JSON object: strings, numbers (long or double), booleans, null, arrays (object[]) and nested objects.</summary>
    public SFJSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            Read(doc.RootElement);
        }
    }

    SFJSONObject(JsonElement element) { Read(element); }

    void Read(JsonElement element)
    {
        foreach (JsonProperty p in element.EnumerateObject()) put(p.Name, Value(p.Value));
    }

    static object Value(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number:
                long l;
                if (e.TryGetInt64(out l)) return l;
                return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            case JsonValueKind.Object: return new SFJSONObject(e);
            case JsonValueKind.Array:
                List<object> items = new List<object>();
                foreach (JsonElement item in e.EnumerateArray()) items.Add(Value(item));
                return items.ToArray();
            default: return null;
        }
    }

    /// <summary>The value under the key, or null.</summary>
    public object get(string key)
    {
        foreach (KeyValuePair<string, object> p in mPairs) if (p.Key == key) return p.Value;
        return null;
    }

    /// <summary>Sets the value under the key, replacing one already there.</summary>
    public void put(string key, object value)
    {
        for (int i = 0; i < mPairs.Count; ++i)
        {
            if (mPairs[i].Key == key)
            {
                mPairs[i] = new KeyValuePair<string, object>(key, value);
                return;
            }
        }
        mPairs.Add(new KeyValuePair<string, object>(key, value));
    }

    public string toString() { return ToString(); }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Write(sb, this);
        return sb.ToString();
    }

    static void Write(StringBuilder sb, object value)
    {
        if (value == null) sb.Append("null");
        else if (value is SFJSONObject obj)
        {
            sb.Append('{');
            for (int i = 0; i < obj.mPairs.Count; ++i)
            {
                if (i > 0) sb.Append(',');
                Write(sb, obj.mPairs[i].Key);
                sb.Append(':');
                Write(sb, obj.mPairs[i].Value);
            }
            sb.Append('}');
        }
        else if (value is string s) sb.Append(JsonSerializer.Serialize(s));
        else if (value is bool b) sb.Append(b ? "true" : "false");
        else if (value is float || value is double || value is decimal) sb.Append(System.Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
        else if (value is System.IConvertible && !(value is char)) sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
        else if (value is IEnumerable list)
        {
            sb.Append('[');
            bool first = true;
            foreach (object item in list)
            {
                if (!first) sb.Append(',');
                first = false;
                Write(sb, item);
            }
            sb.Append(']');
        }
        else sb.Append(JsonSerializer.Serialize(value.ToString()));
    }
}
