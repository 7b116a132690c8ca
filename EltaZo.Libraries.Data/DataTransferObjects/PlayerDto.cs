using System.Runtime.Serialization;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// One player's slot setup; Number identifies the player in the other messages.
	/// </summary>
	[DataContract]
	public class PlayerDto
	{
		/// <summary>
		/// Number of Player
		/// </summary>
		[DataMember]
		public int Number { get; set; }

		/// <summary>
		/// Team of Player
		/// </summary>
		[DataMember]
		public int Team { get; set; }

		/// <summary>
		/// Color of Prayer
		/// </summary>
		[DataMember]
		public WorldColor Color { get; set; }

		/// <summary>
		/// Nickname of Player
		/// </summary>
		[DataMember]
		public string Nickname { get; set; }

		/// <summary>
		/// Ist der Player ein (Computer-Player) KI
		/// </summary>
		[DataMember]
		public bool Ai { get; set; }
	}
}
