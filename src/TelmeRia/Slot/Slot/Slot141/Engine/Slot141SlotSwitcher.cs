/*
 * Toggles which reel engines run when mode 1 free spins start and end. The first two engines run
 * otherwise, and every engine from index 2 up runs during those free spins. A scene node found by
 * id is sent a matching state event each time.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot141.Engine
{
	/// <summary>
	/// Represents a class to control slots switching.
	/// One of it is for basic, next one is for bonus game
	/// </summary>
	class Slot141SlotSwitcher : SlotComponent
	{
		private const string FourSlotsHolder = "free_spins_reels";

		private ControlNode _fsReels;
		private MultiReelEngines _multiReelEngines;

		public override void Initialize()
		{
			base.Initialize();

			var env = (MultiEngineMachineEnvironment) MachineEnvironment;
			_multiReelEngines = env.MultiReelEngines;

			var slotScene = MachineEnvironment.SlotScene;
			_fsReels = slotScene.FindById<ControlNode>(FourSlotsHolder);

			// Starts the free spins reels node in its default state before any game state is
			// known.
			SetReelsToState("default");
		}

		public override void Subscribe()
		{
			base.Subscribe();

			GameStateMachine.InitGame.ParamedEntered += OnInitGameParamEntered;
			GameStateMachine.EndOfFreeSpins.ParamedExited += OnEndFreeSpinsParamExited;
			GameStateMachine.Scatter.ParamedExited += OnScatterParamExited;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
				GameStateMachine.EndOfFreeSpins.ParamedExited -= OnEndFreeSpinsParamExited;
				GameStateMachine.Scatter.ParamedExited -= OnScatterParamExited;
			}
			base.Unsubscribe();
		}

		private void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
		{
			// Detaches itself on first entry, so only the initial game load can restore the free
			// spins layout.
			GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
			// Restores the free spins layout when the game loads in the middle of mode 1 free
			// spins.
			if (current.freeSpinModeId == 1 && current.CurrentFreeSpins > 0)
			{
				SwitchEngines(true);
			}
		}

		private void OnScatterParamExited(SpinResponse current, SpinResponse previous)
		{
			if (current.freeSpinModeId == 1)
			{
				SwitchEngines(true);
			}
		}

		/// <summary>
		/// Switching back happens on leaving the end of free spins, and only for mode 1.
		/// </summary>
		private void OnEndFreeSpinsParamExited(SpinResponse current, SpinResponse previous)
		{
			if (current.freeSpinModeId == 1)
			{
				SwitchEngines(false);
			}
		}

		private void SwitchEngines(bool isFourSlotActive)
		{
			SetReelsToState(isFourSlotActive ? "show" : "default");
			EnableEngines(isFourSlotActive);
		}

		private void EnableEngines(bool isFourSlotActive)
		{
			for (var i = 0; i < 2; i++)
			{
				// Engines 0 and 1 are always set to the opposite of the engines from index 2 up.
				_multiReelEngines.ReelEngines[i].Active = !isFourSlotActive;
			}

			for (var i = 2; i < _multiReelEngines.EnginesCount; i++)
			{
				_multiReelEngines.ReelEngines[i].Active = isFourSlotActive;
			}
		}

		private void SetReelsToState(string stateId)
		{
			_fsReels.PostStateMachineEvent(stateId);
		}
	}
}
