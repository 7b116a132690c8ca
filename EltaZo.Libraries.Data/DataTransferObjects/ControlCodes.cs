/*
 * Control codes carried by ControlDto; the values are implicit, from 0 for GamePause.
 */
namespace EltaZo.Libraries.Data.DataTransferObjects
{
	public enum ControlCodes : int
	{
		GamePause,
		GameResume,
		SetGameSpeed,
		AddDebugGoods
	}
}
