using EltaZo.Libraries.Data.DataTransferObjects;
using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// The repair target is addressed by Layer and Id, while the cost goes to PayLayer.
	/// </summary>
	[DataContract]
	public class OnRepairData : CommandBaseDto
	{
		/// <summary>
		/// Layer of worl item to repair.
		/// </summary>
		[DataMember]
		public int Layer { get; set; }

		/// <summary>
		/// D of friendly worl item to repair.
		/// </summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Payment-Layer or PlayerId if parent-layer is unknown
		/// </summary>
		[DataMember]
		public int PayLayer { get; set; }

	}
}
