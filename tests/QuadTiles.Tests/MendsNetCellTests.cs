using System.IO;
using System.Xml;
using dalnetix;
using dalnetix.UI;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// Design data of the tile toolkit (089): cells, icons and grids read from the layout files.
    /// </summary>
    public class MendsNetCellTests
    {
        private static XmlReader Read(string xml)
        {
            var reader = XmlReader.Create(new StringReader(xml));
            reader.MoveToContent();
            return reader;
        }

        [Fact]
        public void DesignCellLoadsADynamicEntryWithoutParamOrRange()
        {
            var cell = new CDesignCell();
            cell.onDesignData(Read("<cell name=\"c\"><dynamic/></cell>"));
            Assert.Equal("0", cell.getCellInfo("").From);
        }

        [Fact]
        public void UnreadableIconSizeFallsBackToForty()
        {
            var icon = new CIconVectorData(Read("<ico width=\"auto\" height=\"wide\"/>"));
            Assert.Equal(new[] { 40, 40 }, new[] { icon.Width, icon.Height });
        }

        [Fact]
        public void GridDefinedInCodeSizesItsCells()
        {
            var grid = new CDesignGrid();
            grid.defineGrid(0, 0, 130, 110, 10, 10, 2, 2);
            var all = grid.getGridCell("A1-B2");
            Assert.Equal(new[] { 10, 10, 110, 90 }, new[] { all.Left, all.Top, all.Width, all.Height });
        }
    }
}
