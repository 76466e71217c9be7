/*
 * Sets up the component list for the Slot291Builder game. The base builder adds its defaults
 * first. This builder then removes the common wild activator and the common extra-win set, and
 * inserts the two extra-win components after ScaleComponent. It appends nudging, cash icon,
 * jackpot, feature bet, landing, popup, total-win and sound components, mostly from the Slot221
 * namespaces, and finally moves two entries that are already in the list.
 */
using TelmeRia.Shared.Jackpots;
using TelmeRia.Shared.Jackpots.Components;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot221.ScatterPay;
using TelmeRia.Slot.Slot.Slot291.Jackpots;
using TelmeRia.Slot.Slot.Slot291.Modules;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.PririTix.Components 
{
	public class Slot291Builder : DynamicGameStateMachineIocBuilder<Slot291BuilderModule>
	{
		public Slot291Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			// Runs before the edits below, which act on components this method never adds, such as
			// CommonWildActivatorComponent and ScaleComponent.
			base.AddComponentsInternal();

			// Jackpot data comes from the 291-specific Slot291JackpotDataProvider, while the
			// jackpot component and its tooltip are the Slot221 versions.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.RemoveCommonExtraWinComponents()
				.InsertAfter<ExtraWinComponent, ScaleComponent>()
				.InsertAfter<ExtraWinAfterBonusComponent, ScaleComponent>()
				.AddComponent<Slot221NudgingComponent>()
				.AddComponent<Slot221CashIconComponent>()
				.AddComponent<Slot291JackpotDataProvider>()
				.AddComponent<Slot221JackpotComponent>()
				.AddComponent<Slot221InGameProcessorFactory>()
				.AddComponent<CustomBackgroundComponent>()
				.AddComponent<StartSlotPopupComponent>()
				.AddComponent<LandedIconComponent>()
				.AddComponent<CompositeLandingAnimatorComponent>()
				.AddComponent<Slot221FeatureBetComponent>()
				.AddComponent<Slot221JackpotTooltipComponent>()
				.AddComponent<TotalWinAnimationComponentNew>()
				.AddComponent<RandomSlotSoundsComponent>()
				.AddComponent<AlternativeFreeSpinsBgSoundComponent>()
				;

			// This is a separate statement after the adds because MoveAfter anchors
			// StartBonusComponent on Slot221JackpotComponent, which exists only once the chain
			// above has added it.
			Bootstrapper
				.MoveBefore<FreeSpinAnimationComponent, ScatterAnimationComponent>()
				.MoveAfter<StartBonusComponent, Slot221JackpotComponent>();
		}
	}
}
