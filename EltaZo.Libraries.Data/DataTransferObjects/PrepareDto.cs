using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Client request to set up a game; it is not a CommandBaseDto, so it never travels in a
	/// command list.
	/// </summary>
	[DataContract]
	public class PrepareDto
	{
		/// <summary>
		/// Client Version
		/// </summary>
		[DataMember]
		public string ClientVersion { get; set; }

		/// <summary>
		/// Expected ground width in Pixel
		/// </summary>
		[DataMember]
		public int GroundWidth { get; set; }

		/// <summary>
		/// Player slots for the requested game, the same shape GetWaitingPlayerCount takes.
		/// </summary>
		[DataMember]
		public IList<PlayerDto> PlayerConfig { get; set; }

		/// <summary>
		/// First player nickname to trigger game start
		/// </summary>
		[DataMember]
		public string Nickname { get; set; }

		/// <summary>
		/// Optional password for game start
		/// </summary>
		[DataMember]
		public string Password { get; set; }
	}
}
