/*
 * Configures Slot122 on the multi-engine builder in a single chained edit of the base list. Most
 * game components are inserted in front of RegularSpinAnimationComponent, so they come before the
 * spin animation. A few existing components are moved to sit next to newly added ones.
 */
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot122;
using TelmeRia.Slot.Slot.Slot122.Progressive;
using TelmeRia.Slot.Slot.Slot122.ReferenceObjects;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.PririTix.Components
{
    public class Slot122Builder : MultiEngineGameStateMachineIocBuilder<Slot122BuilderModule>
	{
		public Slot122Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
		{
		}

		protected override void AddComponentsInternal()
		{
			// The base list must exist first, because the calls below anchor on or move components
			// it supplies, such as FooterComponent, ExperienceComponent and
			// RegularSpinAnimationComponent.
			base.AddComponentsInternal();

			// The footer is moved before the video deinitializer is placed ahead of it.
			// PopupEventSenderComponent is moved behind ExperienceComponent before
			// Slot122IconsCashComponent anchors on it. Moving FooterEventSenderComponent needs
			// MultiEngineStickyIconsDrawOrderComponent, inserted by the call before it, to be
			// present. All remaining inserts use RegularSpinAnimationComponent as their anchor.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.InsertBefore<DeinitializeIconsVideoComponent, FooterComponent>()
				.MoveAfter<PopupEventSenderComponent, ExperienceComponent>()
				.InsertAfter<Slot122IconsCashComponent, PopupEventSenderComponent>()
				.InsertBefore<WelcomeSoundComponent, RegularSpinAnimationComponent>()
				.InsertBefore<RandomSlotSoundsComponent, RegularSpinAnimationComponent>()
				.InsertBefore<MultiEngineStickyIconsDrawOrderComponent, RegularSpinAnimationComponent>()
				.MoveAfter<FooterEventSenderComponent, MultiEngineStickyIconsDrawOrderComponent>()
				.InsertBefore<TotalWinAnimationComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122IconCorrector, RegularSpinAnimationComponent>()
				.InsertBefore<AlternativeFreeSpinsBgSoundComponent, RegularSpinAnimationComponent>()
				.InsertBefore<AdditionalFreeSpinsBgComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122ColossalReelFreeSpinsBgComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122CustomAnticipatorsReelSoundModelComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122ReferenceFeatureActivator, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122SlotStopComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122AnticipatorIconsActivatorComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122FliyngAnimationComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122ReferenceFlyingBatComponent, RegularSpinAnimationComponent>()
				.InsertBefore<Slot122ProgressPanelComponent, RegularSpinAnimationComponent>();
		}
	}
}
