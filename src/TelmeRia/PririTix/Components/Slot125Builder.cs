/*
 * Builds the component list for Slot125 on top of the multi-engine state-machine builder. The
 * generic Slot125Builder<T> holds all the customisation, and the non-generic class only fixes the
 * module type to Slot125BuilderModule, so another game can reuse the same list with its own
 * module. The override lets the base fill the list first. It then removes the line renderer and
 * the common wild activator and inserts the game components in one linked chain.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot125.FreeSpins;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.Slot.Slot125.Popups;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot125Builder : Slot125Builder<Slot125BuilderModule>
    {
        public Slot125Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// T must derive from Slot125BuilderModule and have a parameterless constructor, so any module
    /// used here extends the Slot125 module.
    /// </summary>
    public class Slot125Builder<T> : MultiEngineGameStateMachineIocBuilder<T>
        where T : Slot125BuilderModule, new()
    {
        public Slot125Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<LineRendererComponent>()
                .RemoveComponent<CommonWildActivatorComponent>();

            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // From the second call on, each insert anchors on the component placed by the call
            // before it, so reordering or dropping one call shifts every later link in the chain.
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot125StartSlotPopupsComponent, PopupEventSenderComponent>()
                .InsertAfter<Slot125FreeSpinsComponent, ReelsTouchAreaComponent>()
                .InsertAfter<TotalWinAnimationComponent, Slot125FreeSpinsComponent>()
                .InsertAfter<MultiEngineIconsDrawOrderComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot125JackpotComponent, MultiEngineIconsDrawOrderComponent>()
                .InsertAfter<RandomSlotSoundsComponent, Slot125JackpotComponent>()
                .InsertAfter<AlternativeAutoSpinsSoundComponent, RandomSlotSoundsComponent>()
                .InsertAfter<Slot125DenominationPanelComponent, AlternativeAutoSpinsSoundComponent>()
                .InsertAfter<InfoTooltipComponent, Slot125DenominationPanelComponent>();

        }
    }
}
