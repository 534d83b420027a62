using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Texts by key in the device's language, from the table in locale.txt (a key, then one column per language).
/// Keys missing in a language fall back to English.
/// </summary>
public class Locale {

	public string CurrentLocale;
	private Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>> ();

	public Locale(){
		CurrentLocale = Application.systemLanguage.ToString ().ToLower ();
		using (StreamReader reader = new StreamReader (typeof(Locale).Assembly.GetManifestResourceStream ("Game.locale.txt"))) {
			string[] languages = reader.ReadLine ().Split ('\t');
			string line;
			while ((line = reader.ReadLine ()) != null) {
				string[] cells = line.Split ('\t');
				for (int i = 1; i < cells.Length; i++) {
					if (!texts.ContainsKey (languages [i])) {
						texts [languages [i]] = new Dictionary<string, string> ();
					}
					if (cells [i] != string.Empty) {
						texts [languages [i]] [cells [0]] = cells [i];
					}
				}
			}
		}
	}

	public string textByKey(string key){
		string text;
		if (texts.ContainsKey (CurrentLocale) && texts [CurrentLocale].TryGetValue (key, out text)) {
			return text;
		}
		return texts ["english"].TryGetValue (key, out text) ? text : key;
	}
}
