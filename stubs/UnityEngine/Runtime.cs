// Stand-in for Unity's runtime services the game calls: Application, Resources (prefabs registered by host/,
// text assets from the output's Resources folder, blank placeholders for missing art), PlayerPrefs (one JSON file),
// Screen, Debug, GUILayout, WWW/WWWForm (real HTTP through HttpClient) and SerializeField.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum SystemLanguage { English = 10, Japanese = 22 }

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return "Main"; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Always English whatever the machine's language, unlike Unity, which reports the device's
		/// language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		/// <summary>
		/// Only prints the name: no level is loaded and no objects are added, unlike Unity.
		/// </summary>
		public static void LoadLevelAdditive(string name) { Console.WriteLine("Application.LoadLevelAdditive " + name); }
		/// <summary>
		/// Prints the address instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public class ScriptableObject : Object { }
	public sealed class AudioClip : Object { }
	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Registers an asset (a prefab built by host/) under its Resources path.</summary>
		public static void Register(string path, Object asset) { s_Assets[path] = asset; }
		internal static void Clear() { s_Assets.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (s_Assets.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			// Missing art: a blank placeholder.
			if (type == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) };
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in one JSON file: $PLAYERPREFS_FILE, or ~/.unity-playerprefs.json.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;

		public static string FilePath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-playerprefs.json") : env;
			}
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return s_Values;
			}
		}

		/// <summary>Forgets what is in memory: the next access reads the file again (a new run of the game).</summary>
		public static void Reload() { s_Values = null; }

		public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetFloat(string key, float value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>
		/// Only this call writes the file; Unity also saves on quit, but here changes made since
		/// the last Save are lost when the process ends.
		/// </summary>
		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed size for every run, unlike Unity, which reports the real window or device
		/// resolution.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public static class Debug
	{
		/// <summary>Debug.Log is printed only when UNITY_LOG is set; warnings and errors always go to stderr.</summary>
		static readonly bool s_Verbose = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_LOG"));
		public static void Log(object message) { if (s_Verbose) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Engine.Report(e); }
	}

	/// <summary>Immediate-mode GUI: nothing is drawn, no button is ever pressed.</summary>
	public static class GUILayout
	{
		public static void Label(string text) { }
		public static bool Button(string text) { return false; }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>Real HTTP: a POST of the form (or a GET), done in the background; coroutines wait until isDone.</summary>
	public sealed class WWW
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task m_Task;
		string m_Text = "", m_Error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Task = System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage res = form == null
						? await s_Client.GetAsync(url)
						: await s_Client.PostAsync(url, new FormUrlEncodedContent(form.m_Fields));
					m_Text = await res.Content.ReadAsStringAsync();
					if (!res.IsSuccessStatusCode) m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
				catch (Exception e) { m_Error = e.Message; }
			});
		}
		public string url { get; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Waits for the request to finish, so reading it early blocks the caller, unlike Unity's
		/// WWW, which does not wait.
		/// </summary>
		public string text { get { m_Task.Wait(); return m_Text; } }
		public string error { get { m_Task.Wait(); return m_Error; } }
	}
}
