using System.Runtime.Serialization;
using EltaZo.Libraries.GeometryModel;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Carries the spawn state too (position, speed, depth, parent and target) along with the class
	/// to create.
	/// </summary>
	[DataContract]
	public class RetrainDto : CommandBaseDto
	{
		/// <summary>
		/// Class to create.
		/// </summary>
		[DataMember]
		public string ClassName { get; set; }

		/// <summary>
		/// Layer of Parent.
		/// </summary>
		[DataMember]
		public int Layer { get; set; }

		/// <summary>
		/// Player of Parent.
		/// </summary>
		[DataMember]
		public int Player { get; set; }

		/// <summary>
		/// Position of the thing to build.
		/// </summary>
		[DataMember]
		public PointF2D Position { get; set; }

		/// <summary>
		/// The parent id.
		/// </summary>
		[DataMember]
		public int ParentId { get; set; }

		/// <summary>
		/// The target id.
		/// </summary>
		[DataMember]
		public int TargetId { get; set; }

		/// <summary>
		/// Absolute speed of the thing to build.
		/// </summary>
		[DataMember]
		public float SpeedAbsolute { get; set; }

		/// <summary>
		/// Depth of the thing to build.
		/// </summary>
		[DataMember]
		public float Depth { get; set; }

		/// <summary>
		/// Payment-Layer or PlayerId if parent-layer is unknown
		/// </summary>
		[DataMember]
		public int PayLayer { get; set; }
	}
}
