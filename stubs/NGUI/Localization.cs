// Stand-in for NGUI's Localization (headless): the scene's language list and the chosen language.
// No text is translated.
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public TextAsset[] languages;

	string mLanguage;

	/// <summary>The Localization of the scene, made on a new object if there is none.</summary>
	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<Localization>();
				if (mInstance == null)
					mInstance = new GameObject("Localization").AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	/// <summary>The chosen language; until one is chosen, the first of the languages.</summary>
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null && languages != null && languages.Length > 0 && languages[0] != null)
				mLanguage = languages[0].name;
			return mLanguage;
		}
		set { mLanguage = value; }
	}
}
