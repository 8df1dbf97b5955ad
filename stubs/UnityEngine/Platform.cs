// Stand-in for the Unity engine (UnityEngine), which cannot be had here: screen, input, platform,
// settings, randomness, logging and the Resources folder. The host sets the screen, input and platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Screen {
		public static int width, height;
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis(string axisName) {
			float value;
			// An axis that was never set reads 0. Unity throws for an axis name missing from its
			// input settings.
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public enum RuntimePlatform { LinuxEditor, IPhonePlayer }
	public enum SystemLanguage { English, Korean }

	public static class Application {
		public static bool isEditor;
		public static RuntimePlatform platform;
		public static int loadedLevel;
		public static SystemLanguage systemLanguage;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live in memory for this run only, whereas Unity's PlayerPrefs are saved between
		/// runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return ints.ContainsKey(key) ? ints[key] : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	// Assets are the files of the Resources folder beside the running program, named without extension.
	public static class Resources {
		static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) {
			return LoadAll(Path.GetDirectoryName(path)).FirstOrDefault(a => a.name == Path.GetFileName(path));
		}

		public static Object[] LoadAll(string path) {
			string folder = Path.Combine(root, path);
			if (!Directory.Exists(folder))
				return new Object[0];
			return Directory.GetFiles(folder).Select(Asset).Where(a => a != null).ToArray();
		}

		static Object Asset(string file) {
			Object asset = Path.GetExtension(file) switch {
				".txt" => new TextAsset { text = File.ReadAllText(file) },
				".png" => new Texture2D(1, 1),
				".wav" => new AudioClip(),
				".ttf" => new Font(),
				_ => null
			};
			if (asset != null)
				asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}
}
