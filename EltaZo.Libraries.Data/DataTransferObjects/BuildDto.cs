using System.Runtime.Serialization;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Only the members marked DataMember are serialized; renaming one changes the data contract on
	/// the wire.
	/// </summary>
	[DataContract]
	public class BuildDto : CommandBaseDto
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
		/// Orientation of the thing to build.
		/// </summary>
		[DataMember]
		public Orientation Orientation { get; set; }

		/// <summary>
		/// Payment-Layer or PlayerId if parent-layer is unknown
		/// </summary>
		[DataMember]
		public int PayLayer { get; set; }
	}
}
