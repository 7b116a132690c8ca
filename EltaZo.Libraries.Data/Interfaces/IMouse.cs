/*
 * Mouse polling; GetState returns a MouseEvent with position, wheel value and both buttons.
 */
namespace EltaZo.Libraries.Data.Interfaces
{
	public interface IMouse
	{
		MouseEvent GetState();
	}
}
