/*
 * Keeps the common wild activator and puts GameStateMachineSubstituteWildComponent before it. It
 * also swaps in a Slot58ActionPlanBuilder-based action plan builder, places the V3 start-slot
 * animation before StartBonusComponent and HideLongStaticsComponent after
 * PopupEventSenderComponent, moves the footer before its sound, and appends an icon system
 * updater.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot58;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.PririTix.Components 
{
	public class Slot58Builder : CommonGameStateMachineBuilderNew<Slot58BuilderModule>
	{
		public Slot58Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// Every insert, move and replacement here anchors on components this method never
			// adds, so all of them rely on the base call above.
			Bootstrapper
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.ReplaceComponent<BaseActionPlanBuilderComponent, BaseActionPlanBuilderComponent<Slot58ActionPlanBuilder>>()
				.InsertBefore<GameStateMachineSubstituteWildComponent, CommonWildActivatorComponent>()
				.InsertBefore<StartSlotAnimationV3Component, StartBonusComponent>()
				.InsertAfter<HideLongStaticsComponent, PopupEventSenderComponent>()
				.AddComponent<UpdateIconSystemComponent>();
		}
	}
}
