/*
 * Seven text sizes: Debug, then small, medium and large Ambient and Info sizes.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum TextSize
	{
		Debug,
		AmbientSmall,
		AmbientMedium,
		AmbientLarge,
		InfoSmall,
		InfoMedium,
		InfoLarge
	}
}
