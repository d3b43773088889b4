using System.Xml;
using System.Collections;

/*
	The Language script! Reads the language XML and keeps the strings of one language,
	so the menus can ask for a text by its key with getString.
*/
public class Lang
{
	private Hashtable Strings = new Hashtable();	//	Key -> text, for the current language only

	//	xmlText is the XML itself (a TextAsset's text)
	public Lang(string xmlText, string language, bool web)
	{
		setLanguageWeb(xmlText, language);
	}

	//	Switch language, reading the same XML text again
	public void setLanguageWeb(string xmlText, string language)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xmlText);
		ReadLanguage(doc, language);
	}

	//	The text of a key, or the key itself if this language doesn't have it
	public string getString(string key)
	{
		if (key != null && Strings.ContainsKey(key))
		{
			return (string)Strings[key];
		}
		return key;
	}

	//	Fills the table with every <string name="..."> of the language's element, e.g. <Polski>
	private void ReadLanguage(XmlDocument doc, string language)
	{
		Strings.Clear();
		XmlElement langElement = (language == null) ? null : doc.DocumentElement[language];
		if (langElement == null)
		{
			return;	//	Unknown language: every getString gives back its key
		}

		foreach (XmlElement node in langElement.GetElementsByTagName("string"))
		{
			if (node.HasAttribute("name"))
			{
				Strings[node.GetAttribute("name")] = node.InnerText;
			}
		}
	}
}
