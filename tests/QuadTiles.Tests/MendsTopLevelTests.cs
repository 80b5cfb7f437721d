using System.Globalization;
using System.IO;
using System.Xml;
using dalnetix;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// Loading rules of the tile toolkit's (089) own classes: translations and vector shapes.
    /// </summary>
    public class MendsTopLevelTests
    {
        [Fact]
        public void TranslationsLoadWhenThereIsNoPluginFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "public.xml");
                File.WriteAllText(file,
                    "<texts><text key=\"#Ok\" default=\"Ok\"><lang id=\"de\" value=\"Gut\"/></text></texts>");

                CTranslate.Load(new CultureInfo("de"), file, file,
                    Path.Combine(dir, "project.xml"), Path.Combine(dir, "plugins"));

                Assert.Equal("Gut", CTranslate.translate("#Ok"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ShapeWithoutThicknessKeepsTheDefaultOutline()
        {
            using (var xml = XmlReader.Create(new StringReader("<shape type=\"RECTANGLE\" color=\"FF0000\"/>")))
            {
                xml.MoveToContent();
                Assert.Equal(1, new CIconVectorShapeData(xml).Thickness);
            }
        }
    }
}
