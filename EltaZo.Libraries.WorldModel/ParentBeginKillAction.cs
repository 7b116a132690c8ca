/*
 * Three options held in WorldItem2D.ParentBeginKillAction; BeginKill is the zero default.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum ParentBeginKillAction
	{
		BeginKill,
		Remove,
		DoNothing
	}
}
