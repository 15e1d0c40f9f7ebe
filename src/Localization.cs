using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's texts by key, read from the Localization text resource: one "key=text" a line.
/// </summary>
public static class Localization {
	private static Dictionary<string, string> texts;

	public static string getText(string key) {
		if (texts == null) {
			texts = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("Localization") as TextAsset;
			foreach (string line in asset.text.Split('\n')) {
				string[] pair = line.Split(new[] { '=' }, 2);
				if (pair.Length == 2)
					texts[pair[0].Trim()] = pair[1].Trim();
			}
		}
		return texts[key];
	}
}
