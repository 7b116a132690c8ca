/*
 * Two unit behaviors, Deffensive and Offensive; Deffensive is the zero default.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum UnitBehavior
	{
		Deffensive,
		Offensive
	}
}
