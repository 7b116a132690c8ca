using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Identifies the destroyed item by Layer and Id together and records which player killed it.
	/// </summary>
	[DataContract]
	public class DestroyData : CommandBaseDto
	{
		/// <summary>
		/// Layer of Parent.
		/// </summary>
		[DataMember]
		public int Layer { get; set; }

		/// <summary>
		/// Id of destroyed WorldItem.
		/// </summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Player which killed the destroyed.
		/// </summary>
		[DataMember]
		public int Killer { get; set; }
	}
}
