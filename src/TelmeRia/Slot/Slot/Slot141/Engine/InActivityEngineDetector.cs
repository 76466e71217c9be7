using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot141.Engine
{
	/// <summary>
	/// Represents a detector to determine that engine is active if all of other are inactive
	/// </summary>
	public class InActivityEngineDetector : IActivityEngineDetector
	{
		private readonly IActivityEngineDetector[] _activityDetectors;

		public InActivityEngineDetector(params IActivityEngineDetector[] activityDetectors)
		{
			_activityDetectors = activityDetectors;
		}

		/// <summary>
		/// Active only when every wrapped detector reports inactive; with no detectors this is
		/// always true.
		/// </summary>
		public bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
		{
			return _activityDetectors.All(detector => !detector.IsActive(viewReels, current, previous));
		}
	}
}
