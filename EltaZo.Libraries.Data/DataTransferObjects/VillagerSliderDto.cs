using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Left and Right are the outer edges of the two sliders for one player's layer.
	/// </summary>
	[DataContract]
	public class VillagerSliderDto : CommandBaseDto
	{
		/// <summary>
		/// Player.
		/// </summary>
		[DataMember]
		public int Player { get; set; }

		/// <summary>
		/// Layer := Id.
		/// </summary>
		[DataMember]
		public int Layer { get; set; }

		/// <summary>
		/// Left side of left slider.
		/// </summary>
		[DataMember]
		public float Left { get; set; }

		/// <summary>
		/// Right side of right slider.
		/// </summary>
		[DataMember]
		public float Right { get; set; }
	}
}
