using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	/// <summary>
	/// Builds the component set for this slot on the common components base, adding respin recovery
	/// and event senders after FreeDoubleXp.
	/// </summary>
	public class Slot61Builder : CommonComponentsBuilderNew<Slot61BuilderModule>
	{
		public Slot61Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			// FreeDoubleXpComponent and StartBonusComponent must come from the base call first.
			base.AddComponentsInternal();
			// The chain after FreeDoubleXp is RespinRecovery, then StartGameRequestor, then
			// Experience, then FooterEventSender, then PopupEventSender, then the start game response
			// provider that the free spins start and end popups after it read. Each insert anchors on
			// the one before, and the start popup runs before the bonus starts.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.InsertAfter<RespinRecoveryPopupComponent, FreeDoubleXpComponent>()
				.InsertAfter<StartGameRequestorComponent, RespinRecoveryPopupComponent>()
				.InsertAfter<ExperienceComponent, StartGameRequestorComponent>()
				.InsertAfter<FooterEventSenderComponent, ExperienceComponent>()
				.InsertAfter<PopupEventSenderComponent, FooterEventSenderComponent>()
				.InsertAfter<StartGameResponseProviderDecoratorComponent, PopupEventSenderComponent>()
				.InsertAfter<FreeSpinStartPopupComponent, StartGameResponseProviderDecoratorComponent>()
				.InsertAfter<FreeSpinsEndPopupComponent, FreeSpinStartPopupComponent>()
				.InsertBefore<StartSlotPopupComponent, StartBonusComponent>()
				;
		}
	}
}
