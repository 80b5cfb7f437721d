/*
 * Pairs an XDocument with its XmlFileType, both set once in the constructor; SaveFile writes the
 * document to the given path through XDocument.Save.
 */
using System.Xml.Linq;

namespace Pellabex.Binary.XmlGenerators
{
    public class XmlFile
    {
        public XmlFileType Type { get; private set; }

        public XDocument XmlDocument { get; private set; }

        public XmlFile(XmlFileType type, XDocument xmlDocument)
        {
            Type = type;
            XmlDocument = xmlDocument;
        }

        public void SaveFile(string path)
        {
            XmlDocument.Save(path);
        }
    }
}
