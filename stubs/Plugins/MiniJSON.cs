// Stand-in for MiniJSON, the small JSON reader/writer: Json.Deserialize gives Dictionary<string, object>,
// List<object>, long, double, string, bool or null; the parsing and writing are handed on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>Null when the text is not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				return ToPlain(JToken.Parse(json));
			}
			catch (JsonReaderException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		static object ToPlain(JToken token)
		{
			switch (token.Type)
			{
			case JTokenType.Object:
				var dict = new Dictionary<string, object>();
				foreach (var p in (JObject)token)
					dict[p.Key] = ToPlain(p.Value);
				return dict;
			case JTokenType.Array:
				var list = new List<object>();
				foreach (var item in (JArray)token)
					list.Add(ToPlain(item));
				return list;
			case JTokenType.Integer:
				return token.Value<long>();
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.Boolean:
				return token.Value<bool>();
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return token.ToString();
			}
		}
	}
}
