// Stand-in for SimpleJson's SimpleJson class (the part not vendored): serialization handed to System.Text.Json.
using System;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SimpleJson {
	public static class SimpleJson {
		// Public fields and properties, names as written; numbers may come as strings; text kept unescaped.
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			NumberHandling = JsonNumberHandling.AllowReadingFromString,
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};

		public static string SerializeObject(object json) {
			return json == null ? "null" : JsonSerializer.Serialize(json, json.GetType(), options);
		}

		public static T DeserializeObject<T>(string json) {
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
