// Stand-in for the pRoMiSeLanguage library, outside code that can't be had here.
// ListLangInfo reads the texts of a language file (src/Resources/Language05.xml),
// in file order, for a page, section, item and language; -1 as section or item means any.
using System.Collections.Generic;
using System.Xml;

namespace pRoMiSeLanguage
{
    public class Language_Data
    {
        public string Lang;
    }

    public class pRoMiSeLanguage
    {
        public static List<Language_Data> ListLangInfo(int pageID, int sectionID, int itemID, int langID, string fileName)
        {
            List<Language_Data> langInfo = new List<Language_Data>();
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            foreach (XmlElement text in doc.DocumentElement.GetElementsByTagName("Text"))
            {
                if (text.GetAttribute("Page") == pageID.ToString() && text.GetAttribute("Lang") == langID.ToString()
                    && (sectionID == -1 || text.GetAttribute("Section") == sectionID.ToString())
                    && (itemID == -1 || text.GetAttribute("Item") == itemID.ToString()))
                {
                    Language_Data data = new Language_Data();
                    data.Lang = text.InnerText;
                    langInfo.Add(data);
                }
            }
            return langInfo;
        }
    }
}
