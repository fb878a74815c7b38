/*
 * Reads build settings once, from the AppSettings XML text resource, in the static constructor.
 * That constructor runs before any property is first read, and it exposes the settings as
 * read-only statics. The Build node under body gives a Banner flag, a bundle identifier and a
 * semicolon-separated language list. Screen size is captured once at that point, so later size
 * changes are not reflected.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class AppSettings  {
	private static bool banner = false;
	private static string boundle;
	private static float screenWidth;
	private static float screenHeight;
	private static SystemLanguage language = SystemLanguage.Unknown;

	static AppSettings()
	{
		TextAsset tAssetSettings = Resources.Load("AppSettings") as TextAsset;

		XMLParser parser = new XMLParser();
		XMLNode xmlConfig = parser.Parse(tAssetSettings.text);
		
		XMLNodeList builds = (XMLNodeList)xmlConfig["body"];
		XMLNodeList config = FindNode(builds, "Build");

		XMLNodeList xmlBanner = FindNode(config, "Banner");
		string bannerStr = GetValue(xmlBanner, "Banner");
		// bool.Parse accepts only true or false text, in any case, and throws otherwise.
		banner = bool.Parse(bannerStr);

		XMLNodeList xmlBoundle = FindNode(config, "BundleIdentifier");
		boundle = GetValue(xmlBoundle, "BundleIdentifier");

		XMLNodeList lang = FindNode(config, "Language");
		string langs = GetValue(lang, "Language");


		List<string> _langs = new List<string>();
		// "English;Russian" yields English here, and the leftover Russian is added below.
		while (langs.IndexOf(";") > 0) {
			int index = langs.IndexOf(";");
			_langs.Add(langs.Substring(0, index));
			langs = langs.Substring(index + 1);
		}

		if (langs.Length > 0) {
			_langs.Add(langs);
		}
		language = GetLanguage(_langs);

		screenWidth = Screen.width;

		// The banner takes the bottom 16%, so a 1000-pixel-high screen leaves 840.
		screenHeight = banner ? Screen.height * 0.84f : Screen.height;
	}


	public static bool Banner
	{
		get{
			return banner;
		}
	}

	public static string Boundle
	{
		get{
			return boundle;
		}
	}

	public static float ScreenWidth
	{
		get{
			return screenWidth;
		}
	}

	public static float ScreenHeight
	{
		get{
			return screenHeight;
		}
	}

	public static SystemLanguage Language
	{
		get{
			return language;
		}
	}

	/// <summary>
	/// Returns the child list under the last node that holds the key, or null if no node matches or
	/// an error occurs.
	/// </summary>
	private static XMLNodeList FindNode(XMLNodeList source, object key)
	{
		try
		{
			XMLNodeList result = null;
			foreach (XMLNode node in source)
			{
				if (node.ContainsKey(key))
				{
					result =(XMLNodeList)node[key];
				}
			}
			return result;
		}
		catch (System.Exception e)
		{
			Debug.Log("FindNode: " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// Returns the text of the last node whose name equals the key, or empty if none matches.
	/// </summary>
	private static string GetValue(XMLNodeList source, object key)
	{
		try
		{
			string result = string.Empty;
			foreach (XMLNode node in source)
			{
				if (node["_name"].ToString() == key.ToString()){
					result = node["_text"].ToString();
				}
			}
			return result;
		}
		catch (System.Exception e)
		{
			Debug.Log("FindNode: " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// Prefers the device language if it is listed, then the first listed entry, then English for
	/// an empty list; Enum.Parse throws on unknown names.
	/// </summary>
	static SystemLanguage GetLanguage(List<string> langs){
		SystemLanguage result = SystemLanguage.Unknown;
		foreach (string item in langs) {
			SystemLanguage _lang = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), item);
			if(Application.systemLanguage == _lang){
				result = _lang;
			}
		}
		if(result != SystemLanguage.Unknown)
		{
			return result;
		}
		else if(langs.Count>0){
			return (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), langs[0]);
		}
		else{
			return SystemLanguage.English;
		}
	}

}
