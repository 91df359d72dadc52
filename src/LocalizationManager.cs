/*
 * Serves interface strings by id from the XML asset "Localization" in Resources. The table is
 * parsed on the first GetText call. For each entry it keeps only the child element named after the
 * device language, and English is used for any language not handled.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class LocalizationManager : SingletonMB<LocalizationManager>
{
    private Dictionary<String, String> m_Localization;
    private bool m_Loaded = false;

	void Load()
    {
        m_Loaded = true;
		m_Localization = new Dictionary<String, String>();
        var localizationAsset = Resources.Load<TextAsset>("Localization");

		var xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(localizationAsset.text);
        
		var nodeList = xmlDoc.SelectNodes("localization/entry");

        String language = "English";

		switch (Application.systemLanguage)
		{
			case SystemLanguage.French:
				language = "French";
				break;
			case SystemLanguage.Spanish:
				language = "Spanish";
				break;
			case SystemLanguage.Japanese:
				language = "Japanese";
				break;
			case SystemLanguage.ChineseSimplified:
				language = "SimplifiedChinese";
				break;
		}
		
		for (int i = 0; i < nodeList.Count; ++i)
		{
			var node = nodeList.Item(i);
            // The id is read from the entry's first attribute, whatever that attribute is named.
            String LocID = node.Attributes.Item(0).Value;
            var childNodeList = node.ChildNodes;
		    for (int j = 0; j < childNodeList.Count; ++j)
		    {
		    	var childNode = childNodeList.Item(j);
                if(childNode.Name.Equals(language))
				{
                    // Dictionary.Add throws on a repeated id, so each id may appear only once per
                    // language.
                    m_Localization.Add(LocID, childNode.InnerText);
				}
            }
		}
	}
	
    public String GetText(String _Id)
	{
        if(!m_Loaded)
		{
			Load();
		}
		// An id that has no text in the chosen language throws KeyNotFoundException.
		return m_Localization[_Id];
	}
}
