/*
 * Platform lives in EltaZo.Libraries.Data, while PlatformSpecifics sits in Interfaces and holds
 * the platform with its settable app-store and command services.
 */
namespace EltaZo.Libraries.Data
{
	public enum Platform : int
	{
		WindowsDesktop,
		WindowsUniversal,
		Android
	}
}

namespace EltaZo.Libraries.Data.Interfaces
{
	public class PlatformSpecifics
	{
		public Platform Platform { get; set; }

		public IAppStore AppStore { get; set; }

		public IPlatformCommands PlatformCommands { get; set; }
	}
}
