// Stand-in for the Unity engine (not rebuilt): the application, its data folder and JSON.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Application {
		private static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PuzzleGame");

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The game's own folder under the user's local application data, made when missing. A test
		/// sets a folder of its own.
		/// </summary>
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(DataPath);
				return DataPath;
			}
			set { DataPath = value; }
		}

		/// <summary>
		/// The scene is replaced at the end of the frame.
		/// </summary>
		public static void LoadLevel(int Index){
			Engine.PendingLevel = Index;
		}

		public static void Quit(){
			Engine.HasQuit = true;
		}

		public static void OpenURL(string Url){
			Console.WriteLine("open " + Url);
		}
	}

	/// <summary>
	/// Public fields to and from JSON, handed on to System.Text.Json.
	/// </summary>
	public static class JsonUtility {
		private static JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object Value){
			return JsonSerializer.Serialize(Value, Value.GetType(), Options);
		}

		/// <summary>
		/// Malformed JSON throws ArgumentException, as Unity's does.
		/// </summary>
		public static T FromJson<T>(string Json){
			try {
				return JsonSerializer.Deserialize<T>(Json, Options);
			} catch (JsonException Error){
				throw new ArgumentException(Error.Message, Error);
			}
		}
	}
}
