using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Server reply to PrepareGame, carrying a version error text and flags for service mode and
	/// waiting for an opponent.
	/// </summary>
	[DataContract]
	public class OnPrepareDto
	{
		/// <summary>
		/// Server Version Error
		/// </summary>
		[DataMember]
		public string VersionError { get; set; }

		/// <summary>
		/// Serice Mode trigger
		/// </summary>
		[DataMember]
		public bool ServiceMode { get; set; }

		/// <summary>
		/// Waiting for enemy trigger
		/// </summary>
		[DataMember]
		public bool WaitingForEnemy { get; set; }
	}
}
