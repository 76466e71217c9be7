/*
 * Result holding a safe type, a board id and any exception.
 */
using System;

namespace ZALVETIA.Common.UI.Model.VegasHeist
{
	public class VegasHeistScreenResult
	{
		public SafeType Type { get; set; }
		
		public int BoardId { get; set; }
		
		public Exception Exception { get; set; }
	}
}
