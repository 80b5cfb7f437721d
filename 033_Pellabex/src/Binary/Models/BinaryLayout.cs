/*
 * Wraps the XmlFile that BinaryLayoutBuilder produces for a layout stream.
 */
using Pellabex.Binary.XmlGenerators;

namespace Pellabex.Binary.Models
{
    public class BinaryLayout
    {
        public XmlFile XmlFile { get; private set; }

        public BinaryLayout(XmlFile xmlFile)
        {
            XmlFile = xmlFile;
        }
    }
}
