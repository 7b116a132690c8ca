 /*
  * Side selector, with Both as the default value 0.
  */
 namespace EltaZo.Libraries.Data
{
	public enum Sides
	{
		Both,
		Left,
		Right
	}
}
