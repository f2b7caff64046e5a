using System;
using System.Globalization;
using System.Text.Json;

/// <summary>
/// Reads one JSON object, the reply that the platform bridge hands PlatformBridge as a string.
/// Parsing is System.Text.Json's. Each getter returns its default when the key is absent or null,
/// when the text is not a JSON object, or when the value does not convert: numbers may come as
/// numbers or as strings of digits ("10001"), a bool as true/false, "true"/"false" or a number
/// (non-zero is true), and GetString gives a number or bool as its JSON text.
/// </summary>
public class JSONObject {

	private readonly JsonElement root;

	public JSONObject(string json) {
		try {
			using (JsonDocument doc = JsonDocument.Parse(json ?? string.Empty)) {
				if (doc.RootElement.ValueKind == JsonValueKind.Object)
					root = doc.RootElement.Clone();
			}
		}
		catch (JsonException) {
		}
	}

	public int GetInt32(string key, int def) {
		long value;
		if (TryGetInt64(key, out value) && int.MinValue <= value && value <= int.MaxValue)
			return (int)value;
		return def;
	}

	public long GetInt64(string key, long def) {
		long value;
		return TryGetInt64(key, out value) ? value : def;
	}

	public string GetString(string key, string def) {
		JsonElement e;
		if (!TryGet(key, out e))
			return def;
		switch (e.ValueKind) {
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
		case JsonValueKind.True:
		case JsonValueKind.False:
			return e.GetRawText();
		}
		return def;
	}

	public bool GetBool(string key, bool def) {
		JsonElement e;
		if (!TryGet(key, out e))
			return def;
		switch (e.ValueKind) {
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		case JsonValueKind.String:
			bool b;
			if (bool.TryParse(e.GetString(), out b))
				return b;
			break;
		}
		long value;
		if (TryGetInt64(key, out value))
			return 0 != value;
		return def;
	}

	private bool TryGet(string key, out JsonElement e) {
		e = default(JsonElement);
		return root.ValueKind == JsonValueKind.Object && root.TryGetProperty(key, out e) && e.ValueKind != JsonValueKind.Null;
	}

	private bool TryGetInt64(string key, out long value) {
		value = 0;
		JsonElement e;
		if (!TryGet(key, out e))
			return false;
		if (e.ValueKind == JsonValueKind.Number)
			return e.TryGetInt64(out value);
		if (e.ValueKind == JsonValueKind.String)
			return long.TryParse(e.GetString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		return false;
	}
}
