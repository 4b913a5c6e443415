using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's texts, read from Resources/Localization.csv: the first row names the languages after
/// "Key" (English first), the first column holds the keys. Made on first use, in the system
/// language until SetLanguage picks one.
/// </summary>
public class Localization
{
	static Localization _instance;
	public static Localization instance
	{
		get
		{
			if (_instance == null)
				_instance = new Localization();
			return _instance;
		}
	}

	string[,] grid;
	int lang;

	Localization()
	{
		grid = CSVReader.SplitCsvGrid((Resources.Load("Localization") as TextAsset).text);
		SetLanguage(string.Empty);
	}

	/// <summary>
	/// Picks the column so named; "" picks the system language, e.g. "Russian" from
	/// "Russian (Russia)". A language the table lacks gives English.
	/// </summary>
	public void SetLanguage(string name)
	{
		if (name == string.Empty)
			name = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
		lang = 1;
		for (int c = 1; c < grid.GetLength(0); c++)
		{
			if (grid[c, 0] == name)
				lang = c;
		}
	}

	/// <summary>
	/// The text of the key in the chosen language, or the key itself when it has none.
	/// </summary>
	public string getTextByKey(string key)
	{
		for (int r = 1; r < grid.GetLength(1); r++)
		{
			if (grid[0, r] == key)
				return string.IsNullOrEmpty(grid[lang, r]) ? key : grid[lang, r];
		}
		return key;
	}

	public static string GetText(string key)
	{
		return instance.getTextByKey(key);
	}
}
