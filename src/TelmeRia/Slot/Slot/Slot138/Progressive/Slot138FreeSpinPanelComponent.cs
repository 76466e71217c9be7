/*
 * Ties the free-spin progress panel to free-spin events by registering the component itself with
 * the event aggregator. Recovery unlocks the panel. End locks it and resets it to the bar size.
 * UpdateCount restarts it from zero. ProgressBonus finishes at once, so a ProgressResult flagged
 * as a bonus starts nothing here.
 */
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot138.Progressive
{
	internal class Slot138FreeSpinPanelComponent : ProgressPanelComponent<Slot138FreeSpinPanel>,
		IListener<Recovery>, IListener<End>, IListener<UpdateCount>
	{
		public Slot138FreeSpinPanelComponent(Slot138FreeSpinPanel progressPanel, ISlotBonus progressBonus) : base (progressPanel, progressBonus)
		{
		}

		public override void Initialize()
		{
			_progressPanel.Initialize (ProgressiveState, MachineEnvironment);
		}

		public override void Subscribe()
		{
			MachineEnvironment.EventAggregator.AddListener (this);
		}

		public override void Unsubscribe()
		{
			MachineEnvironment.EventAggregator.RemoveListener (this);
		}
		
		public void Handle (Recovery message)
		{
			_progressPanel.SetLock (false);
		}

		public void Handle (End message)
		{
			_progressPanel.SetLock (true);
			_progressPanel.Reset(ProgressiveState.progressiveSize);
		}

		public void Handle (UpdateCount message)
		{
			// This acts only when the current and total free-spin counts are equal; every other
			// count update is ignored.
			if(message.CurrentFreeSpins != message.TotalFreeSpins)
			{
				return;
			}

			_progressPanel.SetLock (false);
			// The shared ProgressiveState is zeroed first, so InitProgress redraws every step from
			// empty.
			ProgressiveState.currentProgress = 0;
			_progressPanel.InitProgress (ProgressiveState);
		}

		protected override Task ProgressBonus(ProgressResult progressResult, Slots.Common.API.Model.Machine.ProgressiveState progressiveDto)
		{
			return Task.CompletedTask;
		}
	}
}
