/*
 * Converts floor measurements between a large unit and its small subunit, scaling by 12 for the
 * American type and by 100 for any other type. ToSmallUnit and ToLargeUnit are inverse scalings,
 * ToFloorPlanUnit applies ToSmallUnit to both dimensions to build an integer Size, and the two
 * checks sort a FloorUnit into small or large.
 */
using System.Drawing;

namespace SeatingArrangement
{
    public class FloorUnitConverter
    {
        public const int AmericanDiv = 12;
        public const int MetricDiv = 100;

        /// <summary>
        /// Private so the class is never instantiated; every member is static or constant.
        /// </summary>
        private FloorUnitConverter()
        {

        }

        public static double ToSmallUnit(
            FloorUnitType type,
            double d)
        {
            // Any type other than American falls through to the metric factor.
            if (type == FloorUnitType.American)
                return d * AmericanDiv;

            return d * MetricDiv;
        }

        public static Size ToFloorPlanUnit(
            FloorUnitType type,
            double worldWidth,
            double worldHeight)
        {
            // The cast truncates toward zero, so 10.5 feet gives 126 but 2.345 meters gives 234.5
            // and then 234.
            int width = (int)FloorUnitConverter.ToSmallUnit(
                    type,
                    worldWidth);

            int height = (int)FloorUnitConverter.ToSmallUnit(
                type,
                worldHeight);

            return new Size(width, height);
        }

        public static double ToLargeUnit(
            FloorUnitType type,
            double d)
        {
            if (type == FloorUnitType.American)
                return d / AmericanDiv;

            return d / MetricDiv;
        }

        public static int GetDiv(FloorUnitType type)
        {
            if (type == FloorUnitType.American)
                return AmericanDiv;

            return MetricDiv;
        }

        public static bool IsSmallUnit(FloorUnit unit)
        {
            return unit == FloorUnit.Inches ||
                unit == FloorUnit.Centimeters;
        }

        public static bool IsLargeUnit(FloorUnit unit)
        {
            return unit == FloorUnit.Feet ||
                unit == FloorUnit.Meters;
        }
    }
}
