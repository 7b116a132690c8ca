/*
 * Four states held in WorldItem2D.RemoveState; a new item starts at Removed, the zero value.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum RemoveState
	{
		Removed,
		RememberedToRemove,
		RememberedToAdd,
		Added
	}
}
