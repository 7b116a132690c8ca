/*
 * Touch polling; GetTouchEvents yields TouchEvent items, each an action with its location.
 */
using System.Collections.Generic;

namespace EltaZo.Libraries.Data.Interfaces
{
	public interface ITouchPanel
	{
		IEnumerable<TouchEvent> GetTouchEvents();
	}
}
