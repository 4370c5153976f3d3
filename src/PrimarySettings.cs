using System.Collections.Generic;
using UnityEngine;

public static class PrimarySettings
{
	/// <summary>
	/// The languages of ServiceUtils' alias table; any other falls back to English.
	/// </summary>
	public static List<SystemLanguage> supported_languages = new List<SystemLanguage>
	{
		SystemLanguage.Arabic, SystemLanguage.Czech, SystemLanguage.Danish, SystemLanguage.Dutch,
		SystemLanguage.English, SystemLanguage.Finnish, SystemLanguage.French, SystemLanguage.German,
		SystemLanguage.Greek, SystemLanguage.Italian, SystemLanguage.Norwegian, SystemLanguage.Polish,
		SystemLanguage.Portuguese, SystemLanguage.Romanian, SystemLanguage.Russian, SystemLanguage.Spanish,
		SystemLanguage.Swedish, SystemLanguage.Turkish, SystemLanguage.Ukrainian
	};
}
