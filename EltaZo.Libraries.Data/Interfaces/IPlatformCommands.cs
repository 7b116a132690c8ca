/*
 * Platform actions such as launching URIs, clipboard access and exiting; only
 * OpenDirectoryInFileExplorer is asynchronous, returning a bool.
 */
using System.Threading.Tasks;

namespace EltaZo.Libraries.Data.Interfaces
{
	public interface IPlatformCommands
	{
		void LaunchUri(string uri);

		void RateAndReview();

		void ExitApplication();

		Task<bool> OpenDirectoryInFileExplorer(string uri);

		void CopyTextToClipboard(string text);

		string GetTextFromClipboard();
	}
}
