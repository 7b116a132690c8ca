/*
 * Lock-step turn adjustment, sent through AddLockStepTurnChangeAsync and received by
 * OnChangeLockStepTurn.
 */
namespace EltaZo.Libraries.Data.DataTransferObjects
{

	public enum TurnChange
	{
		None,
		AddFrame,
		SubtractFrame
	}
}
