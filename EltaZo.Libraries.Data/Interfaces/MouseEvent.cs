/*
 * MouseEvent is a settable snapshot from IMouse.GetState, with each button either Pressed or
 * Released.
 */
namespace EltaZo.Libraries.Data.Interfaces
{
	public enum MouseAction
	{
		Pressed,
		Released
	}

	public class MouseEvent
	{
		public int ScrollWheelValue { get; set; }

		public int X { get; set; }
		public int Y { get; set; }

		public MouseAction LeftButton { get; set; }
		public MouseAction RightButton { get; set; }
	}
}
