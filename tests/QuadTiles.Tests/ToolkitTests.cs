using System;
using dalnetix.Core.Attribute;
using dalnetix.Core.Extension;
using dalnetix.Core.Util;
using dalnetix.Data;
using dalnetix.UI.Components.Meter;
using dalnetix.UI.Module.Chart;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// Rules of the tile toolkit (089) that the colour pickers, bar charts, tilers and gauges rest on.
    /// </summary>
    public class ToolkitTests
    {
        [Theory]
        [InlineData(255, 0, 0)]
        [InlineData(30, 144, 255)]
        [InlineData(64, 64, 64)]
        public void ColourPickerGivesBackThePickedColourFromItsHueSaturationAndBrightness(int red, int green, int blue)
        {
            // The pickers read hue, saturation and brightness with System.Drawing and build the
            // colour again from them.
            var picked = System.Drawing.Color.FromArgb(red, green, blue);
            var hsb = RGBValue.FromHSB(picked.GetHue(), picked.GetSaturation(), picked.GetBrightness());
            Assert.Equal(new double[] { red, green, blue }, new[] { hsb.ColorRed, hsb.ColorGreen, hsb.ColorBlue });

            var rgb = new RGBValue(red, green, blue);
            var hsv = RGBValue.FromHSV(picked.GetHue(), rgb.GetSaturation_HSV(), rgb.GetBrightness_HSV());
            Assert.Equal(new double[] { red, green, blue }, new[] { hsv.ColorRed, hsv.ColorGreen, hsv.ColorBlue });
        }

        [Fact]
        public void WhiteChannelIsMixedIntoThePreviewAndTunableWhiteDimsWithBrightness()
        {
            var shown = new RGBValue(100, 0, 250, 20).NormalizeRGBW();
            Assert.Equal(new double[] { 120, 20, 255 }, new[] { shown.ColorRed, shown.ColorGreen, shown.ColorBlue });

            var cold = RGBValue.TwPreview(0, 100);
            var warmHalf = RGBValue.TwPreview(100, 50);
            Assert.Equal(255, cold.ColorBlue);
            Assert.True(warmHalf.ColorBlue < warmHalf.ColorRed / 2);
        }

        [Theory]
        [InlineData(2021, 1, 3, 2020, 53)]
        [InlineData(2021, 1, 4, 2021, 1)]
        [InlineData(2024, 12, 30, 2025, 1)]
        public void CalendarWeekFollowsIso8601(int year, int month, int day, int weekYear, int week)
        {
            var result = DateUtils.GetCalendarWeek(new DateTime(year, month, day));
            Assert.Equal(weekYear, result.Year);
            Assert.Equal(week, result.Week);
        }

        private enum Design
        {
            [Columns(2), Rows(3)] Grid_2x3 = 0,
            [Columns(1), Rows(5)] Grid_1x5 = 1
        }

        [Fact]
        public void EnumTextIsParsedOrTheValueKeptAndDesignAttributesAreRead()
        {
            Assert.Equal(DataSourceType.bar_7d, DataSourceType.bar_24h.Parse<DataSourceType>("bar_7d"));
            Assert.Equal(DataSourceType.bar_24h, DataSourceType.bar_24h.Parse<DataSourceType>("BAR_7D"));
            Assert.Equal(DataSourceType.bar_7d, DataSourceType.bar_24h.Parse<DataSourceType>("BAR_7D", true));
            Assert.Equal(DataSourceType.bar_28d, DataSourceType.bar_28d.Parse<DataSourceType>(null));

            var design = Design.Grid_2x3.Parse<Design>("Grid_1x5");
            Assert.Equal(1, design.Get<Columns>().AsInteger);
            Assert.Equal(5, design.Get<Rows>().AsInteger);
        }

        [Fact]
        public void DynamicGaugeDoublesItsScaleForALargerValueAndHalvesItBack()
        {
            var calculator = new DynamicGaugeCalculator(180, 100);

            Assert.Equal(90, calculator.Calculate(50));
            Assert.Equal(180 * 300 / 400.0, calculator.Calculate(300));
            Assert.Equal(400, calculator.UpperBound);
            Assert.True(calculator.CalibrationChanged);

            calculator.Calculate(90);
            Assert.Equal(100, calculator.UpperBound);
            Assert.True(calculator.IsBeyondLowerBound);
        }
    }
}
