/*
 * Configures slot 108 from the common state-machine set. It puts a burning animation before the
 * footer sound, appends substitute-wild handling, draw order, random and welcome sounds, an icon
 * id manager and total win animation, and removes the common wild activator.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot108;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Components.DrawOrder;

namespace TelmeRia.PririTix.Components
{
    public class Slot108Builder : CommonGameStateMachineBuilderNew<Slot108BuilderModule>
    {

        public Slot108Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // All edits form one fluent chain on the bootstrapper, applied in written order after
            // the base list exists.
            Bootstrapper
                .InsertBefore<Slot108BurningAnimationComponent, FooterSoundComponent>()
                .AddComponent<Slot108SubstituteWildComponent>()
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot108SubstituteIconIdManager>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .RemoveComponent<CommonWildActivatorComponent>()
                ;

        }

    }
}
