/*
 * Implements ISlotBehavior by handing each of its three phases to an injected function, adding the
 * spin config and sound model fixed at construction as the last arguments. Every call runs the
 * function again, so whether the returned action is new or reused depends on that function.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using Monosyne.Actions.Interval;
using System;
using System.Collections.Generic;

namespace TelmeRia.Core.BaseGame.SlotBehavior
{
	public class SlotBehavior: ISlotBehavior
	{
		private readonly Func<ISpinConfig, IReelSoundModel, AbstractIntervalAction> _startSpinFunc;
		private readonly Func<List<List<int>>, ISpinConfig, IReelSoundModel, AbstractIntervalAction> _stopSpinFunc;
		private readonly Func<List<Line>, List<List<int>>, ISpinConfig, IReelSoundModel, AbstractIntervalAction> _afterSpinFunc;
		private readonly ISpinConfig _spinConfig;
		private readonly IReelSoundModel _sounds;
		
		public SlotBehavior(
			Func<ISpinConfig, IReelSoundModel, AbstractIntervalAction> startSpinFunc,
			Func<List<List<int>>, ISpinConfig, IReelSoundModel, AbstractIntervalAction> stopSpinFunc,
			Func<List<Line>, List<List<int>>, ISpinConfig, IReelSoundModel, AbstractIntervalAction> afterSpinFunc,
			ISpinConfig spinConfig,
			IReelSoundModel sounds)
		{
			_startSpinFunc = startSpinFunc;
			_stopSpinFunc = stopSpinFunc;
			_afterSpinFunc = afterSpinFunc;
			_spinConfig = spinConfig;
			_sounds = sounds;
		}
		
		public AbstractIntervalAction StartSpin()
		{
			return _startSpinFunc(_spinConfig, _sounds);
		}

		/// <summary>
		/// viewReels is passed on unchanged; the stop functions from SlotBehaviorFactory send it to
		/// the action plan builder together with the anticipation config.
		/// </summary>
		public AbstractIntervalAction StopSpin(List<List<int>> viewReels)
		{
			return _stopSpinFunc(viewReels, _spinConfig, _sounds);
		}

		public AbstractIntervalAction AfterSpin(List<Line> winLines, List<List<int>> viewReels)
		{
			return _afterSpinFunc(winLines, viewReels, _spinConfig, _sounds);
		}
	}
}
