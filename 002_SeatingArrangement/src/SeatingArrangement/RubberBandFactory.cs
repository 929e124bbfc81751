/*
 * RubberBandFactory builds the rubber band that matches a requested type, for a floor plan and a
 * start point. The overload without a type builds a rectangle band.
 */
namespace SeatingArrangement
{
	public class RubberBandFactory
	{
		// prohibit creating an object of this type
		private RubberBandFactory() {}

		public static RubberBand Create(FloorPlan floorPlan, System.Drawing.Point startingPoint, RubberBandType type)
		{
			switch(type)
			{
				case RubberBandType.Path:
					return new RubberBandPath(floorPlan, startingPoint);
				case RubberBandType.Rect:
					return new RubberBandRect(floorPlan, startingPoint);
				// Any type not handled above returns null, so callers must check the result.
				default:
					return null;
			}
		}

		public static RubberBand Create(FloorPlan floorPlan, System.Drawing.Point startingPoint)
		{
			return Create(floorPlan, startingPoint, RubberBandType.Rect);
		}

	}
}
