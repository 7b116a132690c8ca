/*
 * Three connection states; Closed is the default value (0) of any field of this type.
 */
using EltaZo.Libraries.Data.DataTransferObjects;

namespace EltaZo.Libraries.Data.Interfaces
{
	public enum CommunicationState
	{
		Closed,
		Opened,
		Faulted
	}
}
