using dalnetix.UI.Components.Meter;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// Gauge calculators of the tile toolkit (089) after their range or scale factor is changed.
    /// </summary>
    public class MendsComponentsTests
    {
        [Fact]
        public void GaugeUsesTheNewRangeOnceItIsSet()
        {
            // The circle gauge sets the range from its meter's angle when it is initialised.
            var calculator = new StaticGaugeCalculator(180, 0, 100);
            calculator.Range = 360;

            Assert.Equal(180, calculator.Calculate(50));
        }

        [Fact]
        public void DynamicGaugeKeepsItsScaleWhenTheScaleFactorChangesAndTheValueStaysAboveTheNewLowerRatio()
        {
            var calculator = new DynamicGaugeCalculator(180, 100);
            calculator.Calculate(150);
            Assert.Equal(200, calculator.UpperBound);

            calculator.ScaleFactor = 4;
            calculator.Calculate(80);

            Assert.Equal(200, calculator.UpperBound);
        }
    }
}
