using System.IO;
using System.Xml;
using dalnetix.Data;
using dalnetix.UI.Popup;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// Colour pad presets of the tile toolkit (089).
    /// </summary>
    public class MendsPanelsTests
    {
        [Fact]
        public void ColourPadReadsItsShortStorageBackAndAnEmptySetTakesNoPresets()
        {
            var saved = new ColorSet(1);
            for (int id = 0; id < 24; id++)
            {
                saved.ColorPresets.Add(new ColorPreset(id, new RGBValue(255, 51, 0, 102), true, 40, 80));
            }
            string storage = saved.CreateStorageString(2.55);
            Assert.StartsWith("<a>", storage);

            var loaded = new ColorSet(1);
            loaded.ReadXML(XmlReader.Create(new StringReader(storage)), 2.55);
            Assert.Equal(24, loaded.ColorPresets.Count);
            Assert.Equal(23, loaded.ColorPresets[23].ID);
            Assert.InRange(loaded.ColorPresets[23].RGB.ColorRed, 254, 255);

            var xml = XmlReader.Create(new StringReader("<colorpad><set id=\"1\"/><set id=\"2\"><preset id=\"3\"/></set></colorpad>"));
            xml.ReadToDescendant("set");
            var empty = new ColorSet(0);
            empty.ReadXML(xml, 1);
            Assert.Equal(1, empty.ID);
            Assert.Empty(empty.ColorPresets);
        }
    }
}
