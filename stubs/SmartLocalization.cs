// Stand-in for SmartLocalization, a working replacement: the languages are the files in Localization/
// beside the program, named by language code (en.txt), each holding `key=value` lines. The manager is
// made on first use and starts in English when that language is there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
		public string englishName;
	}

	public class LanguageManager : MonoBehaviour
	{
		private static LanguageManager instance;
		private readonly Dictionary<string, string> texts = new Dictionary<string, string> ();

		private static string Folder { get { return Path.Combine (AppContext.BaseDirectory, "Localization"); } }

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject ("LanguageManager").AddComponent<LanguageManager> ();
					List<SmartCultureInfo> languages = instance.GetSupportedLanguages ();
					instance.ChangeLanguage (languages.Any (l => l.languageCode == "en") ? "en" : languages [0].languageCode);
				}
				return instance;
			}
		}

		public List<SmartCultureInfo> GetSupportedLanguages ()
		{
			return Directory.GetFiles (Folder, "*.txt").OrderBy (f => f).Select (f => Path.GetFileNameWithoutExtension (f))
				.Select (code => new SmartCultureInfo { languageCode = code, englishName = CultureInfo.GetCultureInfo (code).EnglishName }).ToList ();
		}

		public void ChangeLanguage (string languageCode)
		{
			texts.Clear ();
			foreach (string line in File.ReadAllLines (Path.Combine (Folder, languageCode + ".txt")))
			{
				int equals = line.IndexOf ('=');
				if (equals > 0) texts [line.Substring (0, equals)] = line.Substring (equals + 1);
			}
		}

		/// <summary>The text for the key in the current language, or null when it has none.</summary>
		public string GetTextValue (string key) { return texts.TryGetValue (key, out string value) ? value : null; }
	}
}
