// Stand-in for the Unity engine's services, and Google Play Games (Social).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class Debug
{
	public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
	static Dictionary<string, object> s;
	const string Saved = "PlayerPrefs.json";
	static Dictionary<string, object> S => s ??= File.Exists(Saved) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Saved), NoDates) : new();
	static readonly JsonSerializerSettings NoDates = new() { DateParseHandling = DateParseHandling.None };

	public static int GetInt(string key, int defaultValue = 0) => S.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
	public static string GetString(string key, string defaultValue = "") => S.TryGetValue(key, out var v) && v is string t ? t : defaultValue;
	public static bool HasKey(string key) => S.ContainsKey(key);
	public static void SetInt(string key, int value) => Set(key, (long)value);
	public static void SetString(string key, string value) => Set(key, value);

	/// <summary>
	/// Each change goes to disk at once; Unity writes PlayerPrefs only on Save or a normal quit.
	/// </summary>
	static void Set(string key, object value)
	{
		S[key] = value;
		Save();
	}

	public static void DeleteAll()
	{
		s = new();
		Save();
	}

	public static void Save() => File.WriteAllText(Saved, JsonConvert.SerializeObject(S, Formatting.Indented));
}

// Public and [SerializeField] fields; engine objects are written as null, ignored on reading.
public static class JsonUtility
{
	static readonly JsonSerializerSettings Settings = new() { ContractResolver = new Fields() };

	public static string ToJson(object obj, bool prettyPrint = false) =>
		JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, Settings);

	public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings);

	class Fields : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type type)
		{
			var r = new List<MemberInfo>();
			for (var t = type; t != null; t = t.BaseType) r.InsertRange(0, t.GetFields(Engine.All).Where(Engine.IsSerialized));
			return r;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var p = base.CreateProperty(member, memberSerialization);
			p.Readable = p.Writable = true;
			p.Ignored = false;
			if (typeof(Object).IsAssignableFrom(p.PropertyType)) p.Converter = new Null();
			return p;
		}
	}

	class Null : JsonConverter
	{
		public override bool CanConvert(Type objectType) => true;
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteNull();

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			reader.Skip();
			return existingValue;
		}
	}
}

public enum SystemLanguage { English, Russian }

public static class Application
{
	public static int targetFrameRate;

	/// <summary>
	/// Read from the LANG environment variable; Unity asks the operating system.
	/// </summary>
	public static SystemLanguage systemLanguage =>
		(Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

	/// <summary>
	/// Only prints the address; nothing opens.
	/// </summary>
	public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
}

public static class Resources
{
	public static T Load<T>(string path) where T : Object
	{
		var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
		// Only text assets are found, from a Resources folder beside the program; any other type
		// gives null.
		var file = typeof(T) == typeof(TextAsset) && Directory.Exists(dir)
			? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Order().FirstOrDefault()
			: null;
		return file == null ? null : (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
	}
}

public static class Social
{
	public class LocalUser
	{
		public bool authenticated;
		public string userName = "";
		public Texture2D image;

		/// <summary>
		/// Always succeeds at once with the system user name; the real sign-in runs asynchronously
		/// and can fail.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			(authenticated, userName, image) = (true, Environment.UserName, new Texture2D { name = "avatar" });
			callback?.Invoke(true);
		}
	}

	static readonly Dictionary<string, string> achievements = new(), scores = new();

	public static LocalUser localUser { get; private set; } = new();

	public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
		Report("achievement", achievements[achievementID] = FormattableString.Invariant($"{achievementID} {progress}"), callback);

	public static void ReportScore(long score, string board, Action<bool> callback) =>
		Report("score", scores[board] = $"{score} to {board}", callback);

	static void Report(string what, string text, Action<bool> callback)
	{
		Console.WriteLine($"Social: {what} {text}");
		callback?.Invoke(true);
	}

	public static void ShowAchievementsUI() => Show("Achievements UI: ", achievements.Values);
	public static void ShowLeaderboardUI() => Show("Leaderboard UI: ", scores.Values);

	static void Show(string title, IEnumerable<string> lines)
	{
		foreach (var l in lines.DefaultIfEmpty("none")) Console.WriteLine(title + l);
	}

	internal static void Reset()
	{
		localUser = new();
		achievements.Clear();
		scores.Clear();
	}
}
