using System;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot141.Jackpot;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using Monosyne.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot167.Jackpot
{
	internal class Slot167JackpotComponent : Slot141MultiEngineJackpotComponent, IListener<Slot167Events.BigVideoDone>
	{
		private TaskCompletionSource<bool> _bigVideoWaitCompletionSource = new TaskCompletionSource<bool>();

		public Slot167JackpotComponent(IMultiIconsJackpotHelper helper, IEngineHelper engineHelper)
			: base(new Slot167JackpotConfig(), helper, engineHelper)
		{
			LandingCalculator = new Slot151LandingCalculator();
		}

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.Stop.ParamedEntered += OnStop;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.Stop.ParamedEntered -= OnStop;
			}
			base.Unsubscribe();
		}

		/// <summary>
		/// A jackpot win on stop locks the slot, and it stays locked until the jackpot popup
		/// finishes; its big video, which plays after the stop, completes a fresh source.
		/// </summary>
		private void OnStop(SpinResponse current, SpinResponse previous)
		{
			if (JackpotItems.Any((JackpotPanelItem i) => i.IsWin))
			{
				_bigVideoWaitCompletionSource = new TaskCompletionSource<bool>();
				LockSlot();
			}
		}

		/// <summary>
		/// Jackpot is treated as active in every free-spin mode, and the panel and free-spin hooks
		/// below do nothing.
		/// </summary>
		protected override bool IsJackpotActive(int freeSpinModeId)
		{
			return true;
		}

		protected override void SwitchPanelVisibility(int freeSpinsModeId)
		{
		}

		protected override void StartFreeSpins(int freeSpinsModeId)
		{
		}

		protected override void EndFreeSpins(int freeSpinsModeId)
		{
		}

		protected override int GetIconsWinAnimationTime()
		{
			return 1500;
		}

		public override async void Run(Awaiter<bool> awaiter)
		{
			// On a win, the base run waits for BigVideoDone.
			if (JackpotItems.Any((JackpotPanelItem i) => i.IsWin))
			{
				await _bigVideoWaitCompletionSource.Task;
			}
			base.Run(awaiter);
		}

		protected override async Task ShowPopupAsync(JackpotPanelItem item)
		{
			await base.ShowPopupAsync(item);
			UnlockSlot();
		}

		protected override void ConfigurePopup(Slot141JackpotPopup popup, JackpotPanelItem item)
		{
			base.ConfigurePopup(popup, item);
			popup.SetState(item.StateId);
		}

		public void Handle(Slot167Events.BigVideoDone message)
		{
			// The source stays completed, so a video finishing before Run waits lets that wait
			// through; the next jackpot's stop makes a fresh one for its own video.
			_bigVideoWaitCompletionSource?.TrySetResult(result: true);
		}

		private void LockSlot()
		{
			MachineEnvironment.CheatArea.Active = false;
			MachineEnvironment.EventAggregator.SendMessageAsync<Slot167Events.SlotLock>();
		}

		private void UnlockSlot()
		{
			MachineEnvironment.EventAggregator.SendMessage<Slot167Events.SlotUnlock>();
			MachineEnvironment.CheatArea.Active = true;
		}
	}
}
