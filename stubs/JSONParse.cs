// Small working replacement for the JSONParse script, handing the parsing on to System.Text.Json:
// an object gives a Hashtable, an array a UnityScript.Lang.Array, strings, numbers and booleans their values.
// The script's class and function share one name, which C# lets a class have only through its base.
using System.Collections;
using System.Text.Json;

public class JSONParse : JSONParseFunction
{
}

public class JSONParseFunction
{
	public static object JSONParse(string json)
	{
		return Value(JsonDocument.Parse(json).RootElement);
	}

	private static object Value(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Value(p.Value);
				return h;
			case JsonValueKind.Array:
				UnityScript.Lang.Array a = new UnityScript.Lang.Array();
				foreach (JsonElement v in e.EnumerateArray()) a.Add(Value(v));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
