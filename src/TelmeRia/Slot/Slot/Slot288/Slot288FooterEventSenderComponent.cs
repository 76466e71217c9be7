/*
 * Publishes footer Win messages and free-spin count updates as the game state machine moves
 * between states. The constructor looks up eight transitions that leave the "ExpandIcons" state.
 * SubscribeWinAmount attaches those transitions and the shared stop and end-of-respins
 * transitions, so each one sends a Win built from the current response. Only the end-of-respins
 * transitions report the collapsing win amount. During free spins a handler on MakeRequest exit
 * sends per-spin counts. It is attached when free spins begin or recover and detached when they
 * end, and the _isSubscribed flag keeps it from being attached twice.
 */
using TelmeRia.Core;
using GameStateMachine = TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot288.Config;
using Slots.Common;
using System;

namespace TelmeRia.Slot.Slot.Slot288
{
	internal class Slot288FooterEventSenderComponent : FooterEventSenderComponent
	{
		private readonly IGameStateMachine<SpinResponse> _stm;
		private readonly IEventPublisher _publisher;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private ResponseTransition<SpinResponse> _expandedToBeginRs;
		private ResponseTransition<SpinResponse> _expandedToBeginFs;
		private StopToFreeSpin<SpinResponse> _expandedToFs;
		private ResponseTransition<SpinResponse> _expandedToScatter;
		private RepostResponseTransition<SpinResponse> _expandedToRegularSpin;
		private ResponseTransition<SpinResponse> _expandedToBigWin;
		private ResponseTransition<SpinResponse> _expandedToMegaWin;
		private ResponseTransition<SpinResponse> _expandedToSuperWin;
		/// <summary>
		/// True only while OnMakeRequestExited is attached to MakeRequest.ParamedExited, so
		/// SubscribeOnMakeRequest can skip a second add or a remove of an absent handler.
		/// </summary>
		private bool _isSubscribed = false;
		public Slot288FooterEventSenderComponent(IGameStateMachine<SpinResponse> stm, IEventPublisher publisher, IResponseProvider<SpinResponse> responseProvider)
		{
			// The cast reaches the non-generic GetTransition, which finds a transition by source
			// and target state name. Looking these up once here means the same instances are used
			// by both the += and the -= calls below.
			var machine = (IGameStateMachine)stm;
			_stm = stm;
			_publisher = publisher;
			_responseProvider = responseProvider;
			// Each lookup uses a concrete transition type with the names "ExpandIcons" and a
			// target state, and stores it as its base transition type, so only the shared
			// Triggered event is used.
			_expandedToBeginRs = machine.GetTransition<StopToBeginRespins<SpinResponse>>("ExpandIcons", "BeginRespins");
			_expandedToBeginFs = machine.GetTransition<StopToBeginFreeSpin<SpinResponse>>("ExpandIcons", "BeginFreeSpins");
			_expandedToFs = machine.GetTransition<StopToFreeSpin<SpinResponse>>("ExpandIcons", "FreeSpin");
			_expandedToScatter = machine.GetTransition<StopToScatter<SpinResponse>>("ExpandIcons", "Scatter");
			_expandedToRegularSpin = machine.GetTransition<StopToRegularSpin<SpinResponse>>("ExpandIcons", "RegularSpin");
			_expandedToBigWin = machine.GetTransition<StopToExtraWin<SpinResponse>>("ExpandIcons", "BigWin");
			_expandedToMegaWin = machine.GetTransition<StopToExtraWin<SpinResponse>>("ExpandIcons", "MegaWin");
			_expandedToSuperWin = machine.GetTransition<StopToExtraWin<SpinResponse>>("ExpandIcons", "SuperWin");
		}

		public override void Subscribe()
		{
			base.Subscribe();
			// The accelerate handler is attached after base.Subscribe has run.
			_stm.GetRespinsToMakeRequest().Triggered += SendAccelerateMessage;
		}

		public override void Unsubscribe()
		{
			// Teardown runs in reverse order: this component's own handler is removed before the
			// base unsubscribes.
			_stm.GetRespinsToMakeRequest().Triggered -= SendAccelerateMessage;
			base.Unsubscribe();
		}

		protected override void SubscribeWinAmount()
		{
			// Wins from spins that pass through ExpandIcons go through separate transitions from
			// the plain stop transitions, so both sets are wired to the same Win sender.
			SubscribeWinAmountForExpandedIcons();
			_stm.GetScatter().ParamedEntered += SendWinMessage;
			_stm.GetStopToFreeSpin().Triggered += SendWinMessage;
			_stm.GetStopToBigWin().Triggered += SendWinMessage;
			_stm.GetStopToMegaWin().Triggered += SendWinMessage;
			_stm.GetStopToSuperWin().Triggered += SendWinMessage;
			_stm.GetStopToRegularSpin().Triggered += SendWinMessage;
			_stm.GetStopToBeginRespins().Triggered += SendWinMessage;
			_stm.GetStopToBeginReSpinsSuperWin().Triggered += SendWinMessage;
			_stm.GetStopToBeginReSpinsMegaWin().Triggered += SendWinMessage;
			_stm.GetStopToBeginReSpinsBigWin().Triggered += SendWinMessage;
			// The four end-of-respins transitions report CollapsingWinAmount instead of WinAmount,
			// with the same FreeSpinsAmount.
			_stm.GetEndOfReSpinsToIdle().Triggered += SendCollapsingWinAmountMessage;
			_stm.GetEndReSpinsToBigWin().Triggered += SendCollapsingWinAmountMessage;
			_stm.GetEndReSpinsToMegaWin().Triggered += SendCollapsingWinAmountMessage;
			_stm.GetEndReSpinsToSuperWin().Triggered += SendCollapsingWinAmountMessage;
		}

		private void SubscribeWinAmountForExpandedIcons()
		{
			_expandedToBeginRs.Triggered += SendWinMessage;
			_expandedToBeginFs.Triggered += SendWinMessage;
			_expandedToFs.Triggered += SendWinMessage;
			_expandedToScatter.Triggered += SendWinMessage;
			_expandedToRegularSpin.Triggered += SendWinMessage;
			_expandedToBigWin.Triggered += SendWinMessage;
			_expandedToMegaWin.Triggered += SendWinMessage;
			_expandedToSuperWin.Triggered += SendWinMessage;
		}

		private void UnsubscribeWinAmountForExpandedIcons()
		{
			_expandedToBeginRs.Triggered -= SendWinMessage;
			_expandedToBeginFs.Triggered -= SendWinMessage;
			_expandedToFs.Triggered -= SendWinMessage;
			_expandedToScatter.Triggered -= SendWinMessage;
			_expandedToRegularSpin.Triggered -= SendWinMessage;
			_expandedToBigWin.Triggered -= SendWinMessage;
			_expandedToMegaWin.Triggered -= SendWinMessage;
			_expandedToSuperWin.Triggered -= SendWinMessage;
		}

		protected override void UnSubscribeWinAmount()
		{
			UnsubscribeWinAmountForExpandedIcons();
			_stm.GetScatter().ParamedEntered -= SendWinMessage;
			_stm.GetStopToFreeSpin().Triggered -= SendWinMessage;
			_stm.GetStopToBigWin().Triggered -= SendWinMessage;
			_stm.GetStopToMegaWin().Triggered -= SendWinMessage;
			_stm.GetStopToSuperWin().Triggered -= SendWinMessage;
			_stm.GetStopToRegularSpin().Triggered -= SendWinMessage;
			_stm.GetStopToBeginRespins().Triggered -= SendWinMessage;
			_stm.GetStopToBeginReSpinsSuperWin().Triggered -= SendWinMessage;
			_stm.GetStopToBeginReSpinsMegaWin().Triggered -= SendWinMessage;
			_stm.GetStopToBeginReSpinsBigWin().Triggered -= SendWinMessage;
			_stm.GetEndOfReSpinsToIdle().Triggered -= SendCollapsingWinAmountMessage;
			_stm.GetEndReSpinsToBigWin().Triggered -= SendCollapsingWinAmountMessage;
			_stm.GetEndReSpinsToMegaWin().Triggered -= SendCollapsingWinAmountMessage;
			_stm.GetEndReSpinsToSuperWin().Triggered -= SendCollapsingWinAmountMessage;
		}

		/// <summary>
		/// Adapts SendWinMessage to the event-handler signature and ignores the event argument.
		/// </summary>
		private void SendWinMessage(Monosyne.Events.Event e)
		{
			SendWinMessage();
		}
	    
		private void SendWinMessage()
		{
			// Reads the provider's response when the transition fires, so the Win always reflects
			// whatever response is current at that moment.
			var response = _responseProvider.Current;
			MachineEnvironment.EventAggregator.SendMessage(new Win(response.WinAmount, response.FreeSpinsAmount));
		}
	    
		private void SendCollapsingWinAmountMessage(Monosyne.Events.Event e)
		{
			var response = _responseProvider.Current;
			MachineEnvironment.EventAggregator.SendMessage(new Win(response.CollapsingWinAmount, response.FreeSpinsAmount));
		}

		protected override void SubscribeFreeSpins()
		{
			GameStateMachine.FreeSpinRecovery.ParamedEntering += OnFreeSpinRecovery;
			GameStateMachine.BeginFreeSpins.ParamedExited += SendUpdateFreeSpinsCount;
			GameStateMachine.BeginFreeSpins.Exited += OnFreeSpinsEntered;
			// Both BeginFreeSpins exit and ScatterToFreeSpin finish refresh the count.
			// BeginFreeSpins exit also attaches the per-spin MakeRequest handler.
			GameStateMachine.ScatterToFreeSpin.Finished += SendUpdateFreeSpinsCount;
			GameStateMachine.EndOfFreeSpins.Entered += OnFreeSpinsEndEntered;
		}

		protected override void UnSubscribeFreeSpins()
		{
			GameStateMachine.FreeSpinRecovery.ParamedEntering -= OnFreeSpinRecovery;
			GameStateMachine.BeginFreeSpins.ParamedExited -= SendUpdateFreeSpinsCount;
			GameStateMachine.BeginFreeSpins.Exited -= OnFreeSpinsEntered;
			GameStateMachine.ScatterToFreeSpin.Finished -= SendUpdateFreeSpinsCount;
			GameStateMachine.EndOfFreeSpins.Entered -= OnFreeSpinsEndEntered;

			// Also detaches the MakeRequest handler, so a teardown in the middle of free spins
			// does not leave it attached.
			SubscribeOnMakeRequest(false);
		}

		protected override void OnFreeSpinRecovery(SpinResponse current, SpinResponse previous)
		{
			// Attaches the per-spin handler on the recovery path, as OnFreeSpinsEntered does,
			// before the base recovery handling runs.
			SubscribeOnMakeRequest(true);
			base.OnFreeSpinRecovery(current, previous);
		}
	    
		private void OnFreeSpinsEntered()
		{
			SubscribeOnMakeRequest(true);
			// Sends a count at once, using the current and previous responses held by MakeRequest.
			SendUpdateFreeSpinsCount(GameStateMachine.MakeRequest.CurrentResponse, GameStateMachine.MakeRequest.PreviousResponse);
		}
	    
		private void SendUpdateFreeSpinsCount()
		{
			SendUpdateFreeSpinsCount(GameStateMachine.MakeRequest.CurrentResponse, GameStateMachine.MakeRequest.PreviousResponse);
		}

		private void OnFreeSpinsEndEntered()
		{
			SubscribeOnMakeRequest(false);
		}

		private void SubscribeOnMakeRequest(bool value)
		{
			// Idempotent: calling with true twice attaches the handler once, and calling with
			// false while it is detached does nothing.
			if (_isSubscribed == value)
				return;

			if (value)
				GameStateMachine.MakeRequest.ParamedExited += OnMakeRequestExited;
			else
				GameStateMachine.MakeRequest.ParamedExited -= OnMakeRequestExited;

			_isSubscribed = value;
		}

		/// <summary>
		/// Runs on each MakeRequest exit while free spins are active.
		/// </summary>
		private void OnMakeRequestExited(SpinResponse current, SpinResponse previous)
		{
			// A response that is not a scatter produces the normal count update from the current
			// and previous responses.
			if (!current.IsScatter)
			{
				SendUpdateFreeSpinsCount(current, previous);
			}
			else
			{
				// On a scatter, the count is sent through _publisher and built from the previous
				// response. For example, a previous FreeSpins.Count of 5 gives 4, with that
				// response's TotalFreeSpins and a third argument of 0.
				_publisher.SendMessage(new UpdateCount(previous.FreeSpins.Count - 1, previous.TotalFreeSpins, 0));
			}
		}
	}
}
