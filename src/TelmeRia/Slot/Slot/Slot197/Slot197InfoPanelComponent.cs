/*
 * Drives the "info_panel" state machine among the default, free-spins and last-spin states, and
 * writes the free-spin count into the optional counter text. On InitGame it uses the current
 * response. On MakeRequest it uses the previous response, and only when that response had free
 * spins. UpdateCount uses the count in the message. Respin Start and End always force the default
 * state.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Start = TelmeRia.Slot.Events.RespinEvents.Start;

namespace TelmeRia.Slot.Slot.Slot197
{
	internal class Slot197InfoPanelComponent : ListenerSlotComponent,
		IListener<End>,
		IListener<Start>,
		IListener<UpdateCount>
	{
		private const string InfoPanelName = "info_panel";
		private const string FreeSpinsCounterId = "fs_counter";

		protected const string DefaultModeStateId = "info_0";
		protected const string FreeSpinsStateId = "free_spins";
		protected const string LastSpinStateId = "last_spin";

		private ControlNode _infoPanel;
		private BitmapTextNode _freeSpinsCounter;

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.InitGame.ParamedEntered += OnInitGame;
			GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.InitGame.ParamedEntered -= OnInitGame;
				GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
			}
			base.Unsubscribe();
		}

		public override void Initialize()
		{
			base.Initialize();

			_infoPanel = MachineEnvironment.SlotScene.FindById<ControlNode>(InfoPanelName);
			_freeSpinsCounter = MachineEnvironment.SlotScene.FindById<BitmapTextNode>(FreeSpinsCounterId);
		}

		protected virtual void OnInitGame(SpinResponse current, SpinResponse previous)
		{
			// The free-spin count comes from the current argument, but respin mode is read from
			// CurrentResponse.
			var panelMode = GetPanelMode(current.FreeSpins.Count, CurrentResponse.ReSpinCount > 0);
			SetPanelMode(panelMode, current.FreeSpins.Count);
		}

		protected virtual void OnMakeRequest(SpinResponse current, SpinResponse previous)
		{
			var panelMode = GetPanelMode(previous.FreeSpins.Count, previous.ReSpinCount > 0);
			// If the previous spin had no free spins, the panel keeps whatever state it already
			// shows.
			if (previous.FreeSpins.Count > 0)
			{
				SetPanelMode(panelMode, previous.FreeSpins.Count);
			}
		}

		public void Handle(End message)
		{
			// show default panel
			SetPanelMode(DefaultModeStateId);
		}

		public void Handle(UpdateCount message)
		{
			var panelMode = GetPanelMode(message.CurrentFreeSpins, CurrentResponse.ReSpinCount > 0);
			SetPanelMode(panelMode, message.CurrentFreeSpins);
		}

		public virtual void Handle(Start message)
		{
			// show default panel
			SetPanelMode(DefaultModeStateId);
		}

		protected void SetPanelMode(string state, int freespinsCount = 0)
		{
			// The counter is optional and skipped when it is not found in the scene. The panel
			// itself must exist, or the next line fails.
			if (_freeSpinsCounter != null)
			{
				_freeSpinsCounter.TextRenderer.Text = freespinsCount.ToString();
			}
			_infoPanel.PostStateMachineEvent(state);
		}

		protected virtual string GetPanelMode(int freeSpinsCount, bool isReSpinMode)
		{
			// Zero free spins or any respin gives the default state. One spin gives last_spin, and
			// three spins give free_spins.
			if (freeSpinsCount == 0 || isReSpinMode)
			{
				return DefaultModeStateId;
			}
			return freeSpinsCount == 1 ? LastSpinStateId : FreeSpinsStateId;
		}
	}
}
