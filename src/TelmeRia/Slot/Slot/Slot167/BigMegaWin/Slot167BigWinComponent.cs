/*
 * Holds back the big-win presentation when the stopped spin holds a wild super stack filling the
 * whole reel grid, and starts it later from events. Run asks a stack detector, built in
 * Initialize, about the current response. With a stack it skips the base run; the win then plays
 * when SlotUnlock arrives, or when BigVideoDone arrives and no jackpot is activated in that
 * response.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.ExtraWinsComponents;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot167.BigMegaWin
{
	internal class Slot167BigWinComponent : BigWinComponent, IListener<Slot167Events.BigVideoDone>, IListener<Slot167Events.SlotUnlock>
	{
		private BaseStackDetector _stackDetector;

		private bool _isLastSpinStack;

		public Slot167BigWinComponent()
			: base(null)
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			TelmeRia.Slot.SlotCommon.IGraphicsSlotParams slotParams = MachineEnvironment.SlotParams;
			Size size = new Size(slotParams.ReelCount, slotParams.LineCount);
			// Both size arguments are the full reels-by-lines grid, as in the big video activator,
			// which also passes the reel area size twice.
			_stackDetector = new ViewReelsSuperStackDetector(size, size, slotParams.WildIcons.Select((ReelsEngine.IconDescr i) => i.IconIndex).ToList());
		}

		public override void Subscribe()
		{
			base.Subscribe();
			MachineEnvironment.EventAggregator.AddListener(this);
		}

		public override void Unsubscribe()
		{
			MachineEnvironment.EventAggregator.RemoveListener(this);
			base.Unsubscribe();
		}

		public override void Run(Awaiter<bool> awaiter)
		{
			// With a valid super stack the base run is not started here; the handlers below start
			// it later with a new awaiter.
			_isLastSpinStack = _stackDetector.GetSuperStack(base.GameStateMachine.Stop.CurrentResponse).IsValid;
			if (!_isLastSpinStack)
			{
				base.Run(awaiter);
			}
		}

		public void Handle(Slot167Events.SlotUnlock message)
		{
			// Starts the held-back win with a fresh awaiter that is not the one passed to Run.
			base.Run(new Awaiter<bool>(false));
		}

		public void Handle(Slot167Events.BigVideoDone message)
		{
			// With a jackpot activated the win waits for SlotUnlock, which the jackpot component
			// sends once its popup finishes.
			if (!Slot167Helper.IsJackpotActivated(base.GameStateMachine.Stop.CurrentResponse))
			{
				base.Run(new Awaiter<bool>(false));
			}
		}
	}
}
