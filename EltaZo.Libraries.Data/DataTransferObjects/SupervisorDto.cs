/*
 * Carries one message string, delivered to ICallbackService.OnSuperVisorFeedback.
 */
using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	[DataContract]
	public class SupervisorDto
	{
		[DataMember]
		public string Message { get; set; }
	}
}
