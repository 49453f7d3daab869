// Stand-in for MiniJSON (Calvin Rien's MiniJSON.Json), written from the game's calls: Deserialize turns JSON text
// into Dictionary<string, object> / List<object> / string / long / double / bool / null, or null for bad text.
// The parsing is Newtonsoft.Json's.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
				{
					return Convert(JToken.ReadFrom(reader));
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					var dict = new Dictionary<string, object>();
					foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = Convert(p.Value);
					return dict;
				case JTokenType.Array:
					var list = new List<object>();
					foreach (JToken t in (JArray)token) list.Add(Convert(t));
					return list;
				case JTokenType.Integer: return token.Value<long>();
				case JTokenType.Float: return token.Value<double>();
				case JTokenType.Boolean: return token.Value<bool>();
				case JTokenType.String: return token.Value<string>();
				default: return null;
			}
		}
	}
}
