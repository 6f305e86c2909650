/*
 * Loads a per-language XML resource, flattens it into a dictionary and translates keys through
 * that dictionary. Setting Localisation stores the language and calls Init, which loads the
 * matching TextAsset, parses it and refills the shared dictionary. TranslateString then looks keys
 * up without regard to case, and GetCulture maps the same language to a CultureInfo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class Localisator
{
	public class LocalisationData
	{
		public List<string> CurrentChain = new List<string>();

		public string CachedPath = string.Empty;

		public string CachedValue = string.Empty;

		public bool Expanded = true;
	}

	public enum LocalisationE
	{
		English,
		Russian,
		Deuche,
		Romanian
	}

	private static readonly Localisator _instance = new Localisator();

	private bool _isInit;

	private XmlDocument _xmldoc = new XmlDocument();

	/// <summary>
	/// Static and shared by all instances. Keys are stored lowercased, and each value is the
	/// matching element's inner text.
	/// </summary>
	private static Dictionary<string, string> _langDict = new Dictionary<string, string>();
	
	private static LocalisationE _localisation = LocalisationE.English;

	public Localisator()
	{
	}

	public static Localisator Instance
	{
		get { return _instance; }
	}

	public static void Init()
	{
		Instance._isInit = true;
		TextAsset data = GetCurrentTextAsset();
		Instance._xmldoc = new XmlDocument();
		// The whole resource text is parsed as XML, replacing the previous document before
		// FillDict rebuilds the dictionary.
		Instance._xmldoc.LoadXml(data.text);
		Instance.FillDict();
	}
	
	private void FillDict()
	{
	    // Cleared first so that entries from a previously loaded language do not remain.
	    _langDict.Clear();
		FillRoot(((XmlNode)Instance._xmldoc).SelectNodes("/Root"), ref _langDict);
	}
    
	private static void FillRoot(XmlNodeList rootNodes, ref Dictionary<string, string> dict)
	{
		foreach (XmlNode node in rootNodes)
		{
			XmlNode nodeAttribute = node.SelectSingleNode("@value");

		    // The value attribute is lowercased to form the key. When two nodes share a key
		    // ignoring case, the first one met in depth-first order wins and later ones are
		    // skipped; for example, attributes "Start" and "START" give one key "start" holding
		    // the first node's text.
		    if (nodeAttribute != null && !dict.ContainsKey(nodeAttribute.Value.ToLower()))
			{
				dict.Add(nodeAttribute.Value.ToLower(), node.InnerText);
			}

			// Recurses into the children so that value attributes at any depth are collected.
			if (node.ChildNodes.Count > 0)
            {
                FillRoot(node.ChildNodes, ref dict);
			}
		}
	}

	public static LocalisationE Localisation
	{
		set
		{
			_localisation = value;
			Init();
		}
		get { return _localisation; }
	}

	public static TextAsset GetCurrentTextAsset()
	{
		var ta = new TextAsset();
		// Every enum branch replaces the initial TextAsset with the result of Resources.Load cast
		// using as, so an asset that is not found or is not a TextAsset yields null.
		if (Localisation == LocalisationE.English)
		{
			ta = Resources.Load("Lang/lang_en") as TextAsset;
		}
		else if (Localisation == LocalisationE.Russian)
		{
			ta = Resources.Load("Lang/lang_ru") as TextAsset;
		}
		else if (Localisation == LocalisationE.Deuche)
		{
			ta = Resources.Load("Lang/lang_de") as TextAsset;
		}
		else if (Localisation == LocalisationE.Romanian)
		{
			ta = Resources.Load("Lang/lang_ro") as TextAsset;
		}

		return ta;
	}

	public static CultureInfo GetCulture()
	{
		try
		{
			switch (Localisation)
			{
				case LocalisationE.English:
					return new CultureInfo("en-US");
				case LocalisationE.Russian:
					return new CultureInfo("ru-RU");
				case LocalisationE.Deuche:
					return new CultureInfo("de-DE");
				case LocalisationE.Romanian:
					return new CultureInfo("ro-RO");
				default:
					return new CultureInfo("en-US");
			}
		}
		catch (Exception ex)
		{
		    // Any failure while constructing the culture is logged and falls back to en-US, so
		    // callers always receive a culture object.
		    Debug.LogError(ex);
			return new CultureInfo("en-US");
		}
	}

	public static string TranslateWithUrl(LocalisationData data)
	{
		return TranslateString(data.CachedValue);
	}

	public static string TranslateString(string str)
	{
		// The lookup ignores case because FillRoot stored the keys lowercased. An unknown key
		// returns the input string unchanged.
		var tmp = str.ToLower();
		string value = str;
        if (_langDict.ContainsKey(tmp))
        {
        _langDict.TryGetValue(tmp, out value);
		}
		if (value != null)
		{
			// Replaces the two-character sequence backslash-n with the platform newline, so
			// resource text can encode line breaks.
			value = value.Replace("\\n", Environment.NewLine);
		}
		return value;
	}

	private static string ProcessNodes(XmlNodeList rootNodes, string str)
	{
		foreach (XmlNode node in rootNodes)
		{
			XmlNode nodeAttribute = node.SelectSingleNode("@value");

			if (nodeAttribute != null)
			{
				// Compares without regard to case and returns the text of the matching node's
				// first child. If nothing matches, the search string comes back as passed. A
				// result returned from a nested level becomes the string that later siblings are
				// compared against.
				if (nodeAttribute.Value.ToLower() == str.ToLower())
				{
					return node.ChildNodes[0].Value;
				}
			}

			if (node.ChildNodes.Count > 0)
			{
				str = ProcessNodes(node.ChildNodes, str);
			}
		}
		return str;
	}
}
