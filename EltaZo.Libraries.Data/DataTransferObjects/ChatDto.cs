using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	[DataContract]
	public class ChatDto : CommandBaseDto
	{
		/// <summary>
		/// Chat message text
		/// </summary>
		[DataMember]
		public string Text { get; set; }

		/// <summary>
		/// Id of player.
		/// </summary>
		[DataMember]
		public int Player { get; set; }
	}
}
