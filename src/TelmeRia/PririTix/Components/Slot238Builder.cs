/*
 * Builds the Slot238 multi-engine component set through a generic builder, with Slot238Builder
 * fixing the module to Slot238BuilderModule. After the base call it removes the common wild
 * activator, places LandedIconComponent after ScaleComponent and appends slot-specific components.
 * It then swaps the big and mega win components for state-machine popup variants. The super win
 * popup is inserted last because it is anchored on the mega win replacement.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.SuperWin;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot238;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot238Builder : Slot238Builder<Slot238BuilderModule>
    {
        public Slot238Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// TModule must derive from MultiEngineComponentsBuilderModule and have a parameterless
    /// constructor.
    /// </summary>
    public class Slot238Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot238Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>();

            // The reel engine component is the only add in this chain that is given an argument.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot238StartSlotPopupComponent>()
                .AddComponent<Slot238CustomBackgroundComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot238ProgressBarComponent>()
                .AddComponent<Slot238StickyIconComponent>();

            // The mega win replacement made here is the anchor for the insert that follows, so
            // running that insert first would look for a type this method has not yet added.
            Bootstrapper
                .ReplaceComponent<BigWinComponent,
                    StateMachineShowExtraWinPopupComponent<BigWinPopup>>()
                .ReplaceComponent<MegaWinComponent,
                    StateMachineShowExtraWinPopupComponent<MegaWinPopup>>();

            Bootstrapper
                .InsertBefore<StateMachineShowExtraWinPopupComponent<SuperWinPopup>,
                    StateMachineShowExtraWinPopupComponent<MegaWinPopup>>();
        }
    }
}
