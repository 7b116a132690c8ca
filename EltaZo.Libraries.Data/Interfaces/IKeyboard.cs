/*
 * Keyboard polling, with keys named by strings in both GetPressedKeys and IsKeyDown.
 */
using System.Collections.Generic;

namespace EltaZo.Libraries.Data.Interfaces
{
	public interface IKeyboard
	{
		IEnumerable<string> GetPressedKeys();

		bool IsKeyDown(string downKey);
	}
}
