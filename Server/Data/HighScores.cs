/*
 * XML-serializable container holding high score entries as a list of strings.
 */
using System.Collections.Generic;

namespace Server.Data
{
	public class HighScores
	{
		public HighScores()
		{
			Entries = new List<string>();
		}
		public List<string> Entries { get; set; }
	}
}
