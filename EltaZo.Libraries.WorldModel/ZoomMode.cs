/*
 * Two zoom modes; WorldItem2D sets World by default and passes the mode to attached items.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum ZoomMode
	{
		World,
		UserInterface
	}
}
