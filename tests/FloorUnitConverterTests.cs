using System.Drawing;
using Xunit;

namespace SeatingArrangement.Tests
{
    public class FloorUnitConverterTests
    {
        [Fact]
        public void FloorSizeInFeetAndMetersBecomesSmallUnits()
        {
            Assert.Equal(new Size(1008, 672), FloorUnitConverter.ToFloorPlanUnit(FloorUnitType.American, 84, 56));
            Assert.Equal(new Size(1099, 250), FloorUnitConverter.ToFloorPlanUnit(FloorUnitType.Metric, 10.99, 2.5));
            Assert.Equal(2.5, FloorUnitConverter.ToLargeUnit(FloorUnitType.American, 30));
        }
    }
}
