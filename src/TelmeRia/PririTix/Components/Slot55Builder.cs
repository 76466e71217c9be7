/*
 * Removes the common wild activator and moves the footer before its sound. It then inserts a chain
 * after ScaleComponent of Slot55MammothComponent, the common hide-icon-under-wild activator,
 * Slot55RandomWildComponent and ShakeSlotComponent, and appends an icon system updater.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot55;

namespace TelmeRia.PririTix.Components 
{
	public class Slot55Builder : CommonComponentsBuilderNew<Slot55BuilderModule>
	{
		public Slot55Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// Each of the four inserts anchors on the component the previous one added, so the
			// chain only works in this order.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
				.InsertAfter<Slot55MammothComponent, ScaleComponent>()
				.InsertAfter<CommonHideIconUnderWildActivatorComponent, Slot55MammothComponent>()
				.InsertAfter<Slot55RandomWildComponent, CommonHideIconUnderWildActivatorComponent>()
                .InsertAfter<ShakeSlotComponent, Slot55RandomWildComponent>()
                .AddComponent<UpdateIconSystemComponent>();
        }
	}
}
