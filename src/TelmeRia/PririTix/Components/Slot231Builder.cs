/*
 * Configures this slot over the multi-engine state machine builder. The generic
 * Slot231Builder<TModule> holds the setup for any MultiEngineComponentsBuilderModule with a
 * parameterless constructor, and the non-generic class closes it over Slot231BuilderModule. After
 * base registration, a single fluent chain removes the common wild activator and swaps the default
 * icon model for the Slot200 variant. It then appends reel engine, response provider and
 * corrector, random feature, progress, respin, scene switcher, sound and bonus components.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot231;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using TelmeRia.Slot.Slot.Slot231.Features;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;

namespace TelmeRia.PririTix.Components
{
    public class Slot231Builder : Slot231Builder<Slot231BuilderModule>
    {
        public Slot231Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    public class Slot231Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule> where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot231Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // ReplaceComponent swaps DefaultIconModelComponent for the Slot200 variant and runs
            // after base.AddComponentsInternal, so it sees the base set. The reel engine used here
            // is Slot218's, appended with AddComponent rather than placed with InsertAfter as
            // Slot218Builder does.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .ReplaceComponent<DefaultIconModelComponent, Slot200IconModelComponentWithoutRecreation>()
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<Slot218MultiEngineDefaultReelEngineComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot231ResponseCorrector>()
                .AddComponent<Slot231ResponseProvider>()
                .AddComponent<IconsNodeProviderComponent>()
                .AddComponent<Slot231RandomFeatureFactory>()
                .AddComponent<Slot231ProgressPanelComponent>()
                .AddComponent<Slot231RespinComponent>()
                .AddComponent<Slot231FreeSpinsSceneSwitcherComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot231SoundComponent>()
                .AddComponent<Slot231RandomSlotSoundsComponent>()
                .AddComponent<Slot231SpecialReelAnimatorComponent>()
                .AddComponent<Slot231BonusComponent>();
        }
    }
}
