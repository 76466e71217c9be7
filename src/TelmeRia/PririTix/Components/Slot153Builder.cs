/*
 * Configures Slot153 on the multi-engine state-machine builder by editing the base component list
 * and supplying a portrait preloader. Most additions here are plain AddComponent calls with no
 * anchor. Only the Slot147 jackpot is positioned, ahead of MegaWinComponent.
 */
using ZALVETIA.Common.UserInterface.Slot;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Preloader;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot147.Jackpot;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.Slot.Slot153.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.PririTix.Components;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.PririTix.Components
{
    public class Slot153Builder : MultiEngineGameStateMachineIocBuilder<TelmeRia.Slot.BootstrapperModules.Slot153BuilderModule>
    {
        public Slot153Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs first, since the two removals and the MegaWinComponent anchor need the base
            // list to be built.
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<ScaleComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot153ProgressiveComponent>()
                .AddComponent<MultiEngineIconsDrawOrderComponent>()
                .AddComponent<InfoTooltipComponent>()
                .AddComponent<Slot137IconsCashComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .InsertBefore<Slot147JackpotComponent, MegaWinComponent>();
        }

        /// <summary>
        /// Loads the loading/scene.object node through the resource factory and wraps it in the
        /// portrait preloader control.
        /// </summary>
        public override ISlotPreloaderControl BuildPreloader(Game game, IResourceFactory resourceFactory)
        {
            return new PortraitPreloaderControlV3(resourceFactory.Load<AbstractNode>("loading/scene.object"));
        }
    }
}
