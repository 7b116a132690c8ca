using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Start message shared by all players, so the same seed and width give every client an
	/// identical terrain.
	/// </summary>
	[DataContract]
	public class OnStartDto : CommandBaseDto
	{
		/// <summary>
		/// Currend level starting
		/// </summary>
		[DataMember]
		public int Level { get; set; }

		/// <summary>
		/// Seed used for the terrain-generator. The same seed will result in the same gound.
		/// </summary>
		[DataMember]
		public int TerrainBuilderSeed { get; set; }

		/// <summary>
		/// Expected with of the ground
		/// </summary>
		[DataMember]
		public int GroundWidth { get; set; }

		/// <summary>
		/// Max Numer of Players found in the Config-List
		/// </summary>
		[DataMember]
		public int PlayerNumber { get; set; }

		/// <summary>
		/// Players in Game
		/// </summary>
		[DataMember]
		public List<PlayerDto> Players { get; set; }
	}
}
