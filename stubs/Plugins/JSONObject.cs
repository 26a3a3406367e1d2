// Stand-in for the JSONObject plug-in (Unity Asset Store): reads a JSON text through System.Text.Json.
// A string or number is kept in str (a number as written); an object's fields and an array's items are in list.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public string str;
    /// <summary>A number's value.</summary>
    public float n;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();

    public JSONObject(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            Read(doc.RootElement);
        }
    }

    JSONObject(JsonElement e)
    {
        Read(e);
    }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JsonValueKind.Array:
                foreach (JsonElement x in e.EnumerateArray()) list.Add(new JSONObject(x));
                break;
            case JsonValueKind.String:
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                str = e.GetRawText();
                n = e.GetSingle();
                break;
            default:
                str = e.GetRawText();
                break;
        }
    }

    public bool HasField(string name)
    {
        return keys.Contains(name);
    }

    public JSONObject GetField(string name)
    {
        int i = keys.IndexOf(name);
        return i >= 0 ? list[i] : null;
    }
}
