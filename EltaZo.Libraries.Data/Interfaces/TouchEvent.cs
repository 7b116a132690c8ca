/*
 * A TouchEvent pairs a TouchAction with a Point2D location; both are fixed at construction because
 * the properties are get-only.
 */
using EltaZo.Libraries.GeometryModel;

namespace EltaZo.Libraries.Data.Interfaces
{
	public enum TouchAction
	{
		Pressed,
		Released,
		Moved,
		Invalid
	}

	public class TouchEvent
	{
		public TouchEvent(TouchAction action, Point2D location)
		{
			Action = action;
			Location = location;
		}

		public Point2D Location { get; }
		public TouchAction Action { get; }
	}
}
