using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Strings of Resources/Localization/&lt;language&gt;.txt, one key=value a line; English where the
/// language has no file.
/// </summary>
public static class Localizator {
	public static SystemLanguage defaultLanguage = Application.systemLanguage;
	static Dictionary<string, string> strings;

	public static string GetString(string key) {
		if(strings == null)
			Load();
		string value;
		// A key the file lacks is shown as it is.
		return strings.TryGetValue(key, out value) ? value : key;
	}

	static void Load() {
		strings = new Dictionary<string, string>();
		TextAsset ta = (TextAsset)Resources.Load("Localization/" + defaultLanguage) ?? (TextAsset)Resources.Load("Localization/English");
		foreach(string line in ta.text.Split('\n')) {
			int i = line.IndexOf('=');
			if(i > 0)
				strings[line.Substring(0, i)] = line.Substring(i + 1).Trim();
		}
	}
}
