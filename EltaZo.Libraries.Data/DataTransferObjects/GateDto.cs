using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Targets one gate, identified by Layer plus Id.
	/// </summary>
	[DataContract]
	public class GateDto : CommandBaseDto
	{	
		/// <summary>
		/// Layer of the Gate.
		/// </summary>
		[DataMember]
		public int Layer { get; set; }

		/// <summary>
		/// Id of the Gate.
		/// </summary>
		[DataMember]
		public int Id { get; set; }
	}
}
