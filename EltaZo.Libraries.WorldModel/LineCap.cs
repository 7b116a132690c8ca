/*
 * Names three line-end styles: Ractangular, Round and Spiky.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum LineCap
	{
		Ractangular,
		Round,
		Spiky
	}
}
