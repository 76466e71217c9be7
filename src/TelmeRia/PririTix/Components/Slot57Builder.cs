/*
 * After removing the common wild activator and putting the footer before its sound, inserts
 * SimpleMultiplierComponent after FreeDoubleXpComponent. It then inserts
 * RespinRecoveryPopupComponent after the multiplier and StartGameRequestorComponent after the
 * respin popup, giving that fixed sequence.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	public class Slot57Builder : CommonGameStateMachineBuilderNew<Slot57BuilderModule>
	{
		public Slot57Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// Reordering the last three inserts would leave RespinRecoveryPopupComponent or
			// StartGameRequestorComponent anchored on a component that has not yet been added.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.InsertAfter<SimpleMultiplierComponent, FreeDoubleXpComponent>()
				.InsertAfter<RespinRecoveryPopupComponent, SimpleMultiplierComponent>()
				.InsertAfter<StartGameRequestorComponent, RespinRecoveryPopupComponent>();
		}
	}
}
