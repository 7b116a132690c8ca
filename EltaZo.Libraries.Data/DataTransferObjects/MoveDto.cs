using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EltaZo.Libraries.Data.DataTransferObjects
{
	/// <summary>
	/// Every unit in UnitIds shares the single UnitLayer, and there is one target per message; the
	/// list may be null when not set.
	/// </summary>
	[DataContract]
	public class MoveDto : CommandBaseDto
	{
		/// <summary>
		/// Layer of moving units.
		/// </summary>
		[DataMember]
		public int UnitLayer { get; set; }

		/// <summary>
		/// Ids of moving units.
		/// </summary>
		[DataMember]
		public List<int> UnitIds { get; set; }

		/// <summary>
		/// Layer of target.
		/// </summary>
		[DataMember]
		public int TargetLayer { get; set; }

		/// <summary>
		/// Id of target.
		/// </summary>
		[DataMember]
		public int TargetId { get; set; }
	}
}
