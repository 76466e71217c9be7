/*
 * Adjusts the CommonGameStateMachineBuilderNew defaults for the Slot29Builder game. It adds
 * out-of-coins handling and removes the common wild activator, the popup event sender, and the big
 * and mega win components. It adds alternative free-spin background sound, free-spin start and end
 * popups and a paytable, places ExtraWinComponent after ScaleComponent, and swaps the rate-us and
 * free double XP components for other variants.
 */
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Popups.Paytable;

namespace TelmeRia.PririTix.Components 
{
	public class Slot29Builder : CommonGameStateMachineBuilderNew<Slot29BuilderModule>
	{
		public Slot29Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// Both ReplaceComponent calls act on RateUsComponent and FreeDoubleXpComponent, which
			// this method never adds, so they depend on the base call above having put them in.
			Bootstrapper
				.AddComponent<OutOfCoinsComponent>()
				.RemoveComponent<CommonWildActivatorComponent>()
				.RemoveComponent<PopupEventSenderComponent>()
				.RemoveComponent<BigWinComponent>()
				.RemoveComponent<MegaWinComponent>()
				.AddComponent<AlternativeFreeSpinsBgSoundComponent>()
				.AddComponent<FreeSpinStartPopupComponent>()
				.AddComponent<FreeSpinsEndPopupComponent>()
				.AddComponent<PaytablePopupComponent>()
				.InsertAfter<ExtraWinComponent, ScaleComponent>()
				.ReplaceComponent<RateUsComponent, NewRateUsComponent>()
				.ReplaceComponent<FreeDoubleXpComponent, ShowFreeDoubleXpComponent>();
		}
	}
}
