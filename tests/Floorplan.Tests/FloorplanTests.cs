using System.IO;
using System.Linq;
using System.Text;
using Selsatia.QC.Floorplan;
using Xunit;
using Geometry = Selsatia.QC.Floorplan.floorplan;

namespace Floorplan.Tests
{
    public class FloorplanTests
    {
        private static string Write(string text)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text, Encoding.Default);
            return file;
        }

        [Fact]
        public void HSProjectParser_ReadsObjectsBetweenTheSectionMarkersIntoFolders()
        {
            string pad = string.Concat(Enumerable.Repeat("|x", 11)); // the address is field 14
            var hs = new HSProjectParser(Write(
                "11002|1|ignored outside the section\n" +
                "<@START>\n" +
                "11002|12|Lights\\Kitchen\\Ceiling" + pad + "|1/0/1\n" +
                "11001|30|Clock\n" +
                "<@END>\n"));

            var lights = Assert.Single(hs.CytezaObjects.SubList);
            Assert.Equal("Lights", lights.Name);
            var kitchen = Assert.Single(lights.SubList);
            Assert.Equal("Ceiling", Assert.Single(kitchen.cytezaObjs).Name);
            Assert.Equal("1/0/1", hs.CObjectByID(12).Address);
            Assert.Equal("Clock", Assert.Single(hs.InternalObjects.cytezaObjs).Name);
            Assert.Null(hs.CObjectByID(1));
        }

        [Fact]
        public void HSProjectParser_FilesAnObjectNamedLikeAFolderInItsOwnFolder()
        {
            var hs = new HSProjectParser(Write("<@START>\n11002|1|Lights\\Ceiling\n11002|2|Lights\n<@END>\n"));

            Assert.Equal("Ceiling", Assert.Single(Assert.Single(hs.CytezaObjects.SubList).cytezaObjs).Name);
            Assert.Equal("Lights", Assert.Single(hs.CytezaObjects.cytezaObjs).Name);
        }

        [Fact]
        public void Angles_AreInDegreesFromZeroTo360()
        {
            Assert.Equal(270, Geometry.ConvertRadiansToDegrees(-System.Math.PI / 2), 6);
            Assert.Equal(90, Geometry.AngleBetweenPoints(new System.Windows.Point(1, 0), new System.Windows.Point(0, 1)), 6);
            Assert.Equal(5, Geometry.DistanceBetweenPoints(new System.Windows.Point(0, 0), new System.Windows.Point(3, 4)), 6);
        }
    }
}
