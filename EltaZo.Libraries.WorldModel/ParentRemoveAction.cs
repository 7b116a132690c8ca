/*
 * Four options held per WorldItem2D, whose field starts at DetachAndBeginKill.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum ParentRemoveAction
	{
		Detach,
		DetachAndBeginKill,
		AttachToParentsParent,
		Remove
	}
}
