/*
 * Speeds up the anticipated reel and every reel after it, using the speed and duration in the
 * anticipation config. Ending the anticipation does nothing here.
 */
using System.Runtime.CompilerServices;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.ReelEngineInfra;

namespace TelmeRia.Slot.Slot.Slot256.Anticipation;

public class Slot256ReelAccelerateAnticipator : IReelAnticipator
{
	private readonly IReelEngine _reelEngine;

	private readonly int _reelIndex;

	private readonly IAnticipationConfig _config;

	public Slot256ReelAccelerateAnticipator(IReelEngine reelEngine, int reelIndex, IAnticipationConfig config)
	{
		_reelEngine = reelEngine;
		_reelIndex = reelIndex;
		_config = config;
	}

	public void StartAnticipation()
	{
		// Runs from the given reel up to the last reel. For example, with reelIndex 2 and five
		// reels, reels 2, 3 and 4 change speed, and reels 0 and 1 are left alone.
		for (int i = _reelIndex; i < _reelEngine.ReelConfig.ReelCount; i++)
		{
			_reelEngine.ChangeReelVelocity(i, _config.SpinSpeed, _config.AccelerationDuration);
		}
	}

	public void EndAnticipation()
	{
	}
}
