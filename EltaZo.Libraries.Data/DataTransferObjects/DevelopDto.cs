using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Both the player and the paying layer are sent, because PayLayer may name a layer or fall
	/// back to a player id.
	/// </summary>
	[DataContract]
	public class DevelopDto : CommandBaseDto
	{
		/// <summary>
		/// Player who developed.
		/// </summary>
		[DataMember]
		public int Player { get; set; }

		/// <summary>
		/// Command name of developed tag
		/// </summary>
		[DataMember]
		public string CommandName { get; set; }

		/// <summary>
		/// Payment-Layer or PlayerId if parent-layer is unknown
		/// </summary>
		[DataMember]
		public int PayLayer { get; set; }
	}
}
