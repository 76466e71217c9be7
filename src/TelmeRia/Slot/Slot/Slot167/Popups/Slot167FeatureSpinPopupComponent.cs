/*
 * Shows the free-spins image on the run that follows a PrepareForFeatureSpin message. The message
 * only sets a flag. When the flag is set, Run holds the awaiter with a reference while the show
 * event plays, then releases it and clears the flag, so each message yields one popup.
 */
using System;
using Slots.Common;
using TelmeRia.Slot.Slot.Slot167;
using TelmeRia.Core;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot167.Popups
{
	internal class Slot167FeatureSpinPopupComponent : Slot167BaseFreeSpinsPopupComponent, IRunnerComponent, IListener<Slot167Events.PrepareForFeatureSpin>
	{
		private bool _isNextSpinFeatured;

		protected override string PopupSceneObjectName { get; } = "freespins_image";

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

		public async void Run(Awaiter<bool> awaiter)
		{
			if (_isNextSpinFeatured)
			{
				awaiter.AddRef();
				await ShowPopupAsync();
				awaiter.Release();
				_isNextSpinFeatured = false;
			}
		}

		public void Handle(Slot167Events.PrepareForFeatureSpin message)
		{
			_isNextSpinFeatured = true;
		}
	}
}
