/*
 * Configures slot 109 from the common state-machine set. It removes the common wild activator,
 * moves the footer and places a tighten component and the V3 start animation. It then appends
 * anticipator reel sounds, sticky icons, custom draw order, background and random sounds, extra
 * free-spins background and total win animation.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.StartSlot;

namespace TelmeRia.PririTix.Components
{
    public class Slot109Builder : CommonGameStateMachineBuilderNew<Slot109BuilderModule>
    {
      
            public Slot109Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {

            }

            protected override void AddComponentsInternal()
            {
                base.AddComponentsInternal();
                
                // The footer is moved before Slot109TightenComponent is inserted ahead of it, so
                // the tighten component lands in the footer's new position; reversing the two
                // calls would insert it at the old one.
                Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
            .MoveBefore<FooterComponent, FooterSoundComponent>()
            .InsertBefore<Slot109TightenComponent, FooterComponent>()
            .InsertAfter<StartSlotAnimationV3Component, BaseActionPlanBuilderComponent>()
            .AddComponent<CustomAnticipatorsReelSoundModelComponent>()
            .AddComponent<StickyIconComponent>()
            .AddComponent<Slot109UpperOrderedIconsDrawOrderComponent>()
            .AddComponent<RandomSlotSoundsComponent>()
            .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
            .AddComponent<AdditionalFreeSpinsBgComponent>()
            .AddComponent<TotalWinAnimationComponent>()
                ;

            }
        
    }
}
