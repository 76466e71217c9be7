/*
 * Replaces the base fly targets with a flat list of numbered progress steps and counts unlock
 * progress in its own field. That field is seeded from the progressive state whenever free-spin
 * targets are initialised. InitFreeFlyTargets must run before the count getters, since they return
 * the cached _currentProgress.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot153.FreeSpins
{
	internal class Slot153FlyTargetProvider : Slot119FlyTargetProvider
	{
		private readonly int _progressStepSize;
		private int _currentProgress;
		private int _progressSize;

		public Slot153FlyTargetProvider(GameComponent scene, Slot119ProgressiveStateHelper progressiveStateHelper,
			int progressStepSize)
			: base(scene, progressiveStateHelper)
		{
			_progressStepSize = progressStepSize;
		}

		protected override List<Slot119FlyTarget> GetTargets(AbstractNode holder, string template1, string template2)
		{
			var targets = new List<Slot119FlyTarget>();

			// A step size of 4 gives targets with Progress 1 to 4. Zero or less gives an empty
			// list. The holder and templates are not used.
			for (var i = 1; i <= _progressStepSize; i++)
			{
				targets.Add(new Slot119FlyTarget { Progress = i });
			}

			return targets;
		}

		public override void InitFreeFlyTargets(SpinResponse current)
		{
			base.InitFreeFlyTargets(current);

			var state = ProgressiveStateHelper.GetProgressiveState(current);

			_currentProgress = state.currentProgress;
			_progressSize = state.progressiveSize;
		}

	    /// <summary>
	    /// The state string is not applied to the targets.
	    /// </summary>
	    protected override void InitFlyTargetState(IEnumerable<IEnumerable<Slot119FlyTarget>> targets, string state)
	    {
	    }

	    public override int GetInitialMoreToUnlockCount()
		{
			return _currentProgress;
		}

		public override int GetCurrentMoreToUnlockCount()
		{
			return _currentProgress;
		}

		protected override int GetUpdatedMoreToUnlockCount(int progress)
		{
			// Each call advances progress by one, capped at _progressSize. For example, 9 of 10
			// returns 10, and later calls keep returning 10. The argument is ignored.
			if (_currentProgress < _progressSize)
			{
				return ++_currentProgress;
			}
			return _progressSize;
		}
	}
}
