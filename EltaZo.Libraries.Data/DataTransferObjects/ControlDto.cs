using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Game pause, resume, speed change and debug goods all travel in this single message.
	/// </summary>
	[DataContract]
	public class ControlDto : CommandBaseDto
	{
		/// <summary>
		/// Control code to control the other players
		/// </summary>
		[DataMember]
		public ControlCodes ControlCode { get; set; }

		/// <summary>
		/// Zoom Wert to redudce the game speed
		/// </summary>
		[DataMember]
		public int GameSpeed { get; set; }
	}
}
