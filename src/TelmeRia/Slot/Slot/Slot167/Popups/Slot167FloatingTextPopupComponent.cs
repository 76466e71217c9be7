/*
 * Counts up the free spins won on a scatter stop. Run holds the awaiter while the popup plays. The
 * popup shows the total panel and starts the counter sound after one second. It then moves the
 * text from 1 to the count over 1.3 seconds, waits another second and returns the panel to its
 * default state.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot167;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Components;
using Slots.Common;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using Monosyne.Ext;
using Monosyne.Utils;

namespace TelmeRia.Slot.Slot.Slot167.Popups
{
	internal class Slot167FloatingTextPopupComponent : Slot167BaseFreeSpinsPopupComponent, IRunnerComponent
	{
		private const int FsCountStartValue = 1;

		private ActionLauncher _actionLauncher;

		private BitmapTextNode _spinCountText;

		private SoundPlayerNode _countSound;

		protected override string PopupSceneObjectName { get; } = "totalFreespins_mc";

		public override void Initialize()
		{
			base.Initialize();
			_actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
			_spinCountText = MachineEnvironment.SlotScene.BfSearch<BitmapTextNode>("freespin_text");
			_countSound = MachineEnvironment.SoundsScene.BfSearch<ControlNode>("feature_counter_sound").GetSound();
		}

		public async void Run(Awaiter<bool> awaiter)
		{
			if (base.GameStateMachine.Stop.CurrentResponse.IsScatter)
			{
				awaiter.AddRef();
				await ShowPopupAsync();
				awaiter.Release();
			}
		}

		protected override async Task ShowPopupAsync()
		{
			// Linear interpolation over 1300 ms from 1 to the computed count; each new value is
			// written into the text.
			InterpolateIntervalAction<int> action = new InterpolateIntervalAction<int>().WithParameters(1300f, 1, GetFreeSpinsCount(), MathHelper.LinearInterpolation);
			action.ValueChange += delegate(int x)
			{
				_spinCountText.TextRenderer.Text = x.ToString();
			};
			// The text is reset to the start value before the panel shows, so the value from the
			// last popup never appears.
			_spinCountText.TextRenderer.Text = 1.ToString();
			PopupSceneObject.PostStateMachineEvent("show");
			await Task.Delay(1000);
			_countSound.Play();
			await _actionLauncher.StartActionAsync(action);
			await Task.Delay(1000);
			await PopupSceneObject.PostStateMachineEventAsync("default");
		}

		private int GetFreeSpinsCount()
		{
			SpinResponse currentResponse = base.GameStateMachine.Stop.CurrentResponse;
			SpinResponse previousResponse = base.GameStateMachine.Stop.PreviousResponse;
			int freeSpinsCount = 0;
			// Without a previous response, the whole current list counts as added.
			int previousCount = ((previousResponse != null) ? previousResponse.FreeSpins.Count : 0);
			int addedCount = currentResponse.FreeSpins.Count - previousCount;
			// A gain of 0 or 1 gives a count of 0.
			if (addedCount > 1)
			{
				// For example, previous 3, current 8 and total 10 give an added count of 5, and
				// since 10 > 8 the count is 6; with a total of 8 it stays 5.
				freeSpinsCount = ((currentResponse.TotalFreeSpins > currentResponse.FreeSpins.Count) ? (addedCount + 1) : addedCount);
			}
			return freeSpinsCount;
		}
	}
}
