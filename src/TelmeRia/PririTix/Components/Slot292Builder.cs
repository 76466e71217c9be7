/*
 * Builds the component list for the multi-engine Slot292Builder game on top of the
 * MultiEngineGameStateMachineIocBuilder defaults. It strips the common wild activator, the popup
 * event sender, start bonus, the anticipators activator and the common extra-win set, and places
 * LandedIconComponent after ScaleComponent. It then appends the multi-engine reel engine and draw
 * order along with paytable, transition, landing, state, out-of-coins, anticipation, background
 * and total-win components.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;

namespace TelmeRia.PririTix.Components 
{
	public class Slot292Builder : MultiEngineGameStateMachineIocBuilder<Slot292BuilderModule>
	{
		public Slot292Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			// Must come first, since every removal and the LandedIconComponent insert act on
			// components this method does not add.
			base.AddComponentsInternal();
			// AnticipatorsActivatorComponent is removed here while AnticipationComponent is added
			// further down. MultiEngineDefaultReelEngineComponent is the only add given an
			// explicit argument.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.RemoveComponent<PopupEventSenderComponent>()
				.RemoveComponent<StartBonusComponent>()
				.RemoveComponent<AnticipatorsActivatorComponent>()
				.RemoveCommonExtraWinComponents()
				.InsertAfter<LandedIconComponent, ScaleComponent>()
				.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
				.AddComponent<MultiEngineIconsDrawOrderComponent>()
				.AddComponent<PaytablePopupComponent>()
				.AddComponent<TransitionComponent>()
				.AddComponent<CompositeLandingAnimatorComponent>()
				.AddComponent<StateMachineStateComponent>()
				.AddComponent<OutOfCoinsComponent>()
				.AddComponent<AnticipationComponent>()
				.AddComponent<CustomBackgroundComponent>()
				.AddComponent<TotalWinAnimationComponentNew>();
		}
	}
}
