// Stand-in for JSONObject (the Unity wiki's JSONObject by Matt Schoen), written from the game's calls:
// new JSONObject(text), GetField(name) (null when absent), b, str, n, keys. The parsing is Newtonsoft.Json's.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	public bool b;            // a true/false value
	public string str;        // a string value
	public float n;           // a number value (also a string that reads as a number)
	public List<string> keys; // an object's field names in order; null for other values

	readonly Dictionary<string, JSONObject> m_Fields = new Dictionary<string, JSONObject>();

	public JSONObject(string text)
	{
		JToken token = null;
		try
		{
			if (!string.IsNullOrEmpty(text))
				using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
					token = JToken.ReadFrom(reader);
		}
		catch (JsonException)
		{
			token = null;
		}
		Fill(token);
	}

	JSONObject(JToken token)
	{
		Fill(token);
	}

	void Fill(JToken token)
	{
		if (token == null) return;
		switch (token.Type)
		{
			case JTokenType.Object:
				keys = new List<string>();
				foreach (JProperty p in ((JObject)token).Properties())
				{
					keys.Add(p.Name);
					m_Fields[p.Name] = new JSONObject(p.Value);
				}
				break;
			case JTokenType.Boolean: b = token.Value<bool>(); break;
			case JTokenType.Integer:
			case JTokenType.Float: n = token.Value<float>(); break;
			case JTokenType.String:
				str = token.Value<string>();
				float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out n);
				break;
		}
	}

	public JSONObject GetField(string name)
	{
		JSONObject field;
		return m_Fields.TryGetValue(name, out field) ? field : null;
	}
}
