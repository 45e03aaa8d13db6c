using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The strings of one language, read from an XML file that holds one element per language with a
/// string element per key: &lt;English&gt;&lt;string name="NextButton"&gt;NEXT&lt;/string&gt;...
/// With web set, path holds the XML text itself instead of a file path.
/// </summary>
public class Lang {

	XmlDocument xml = new XmlDocument();
	Dictionary<string, string> strings = new Dictionary<string, string>();
	bool web;

	public Lang (string path, string language, bool web) {

		this.web = web;
		setLanguage(path, language);
	}

	public void setLanguage (string path, string language) {

		if (web) {
			xml.LoadXml(path);
		} else {
			xml.Load(path);
		}

		strings.Clear();

		foreach (XmlElement element in xml.DocumentElement[language].GetElementsByTagName("string")) {
			strings[element.GetAttribute("name")] = element.InnerText;
		}
	}

	public string getString (string name) {

		return strings.ContainsKey(name) ? strings[name] : "";
	}
}
