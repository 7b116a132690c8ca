namespace EltaZo.Libraries.Data.Interfaces
{
	/// <summary>
	/// Parameters the client hands to ConnectToServerAsync along with the server url.
	/// </summary>
	public interface ICommandBaseParams
	{
	}
}
