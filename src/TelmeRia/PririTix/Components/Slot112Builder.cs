/*
 * Sets up the component pipeline for Slot112 on the multi-engine state machine builder. The base
 * class first builds its default list. This builder then removes the shared components it does not
 * use and splices its own in at fixed positions. Each insertion anchors on a component that must
 * already be in the list, so the chain forms one run after ReelsTouchAreaComponent that ends with
 * the progress panel, and the later animation move depends on that run.
 */
using ZALVETIA.Common;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.InnerJackpot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot112;
using TelmeRia.Slot.Slot.Slot112.ProgressPanel;
using TelmeRia.Slot.Slot.Slot112.ScatterPay;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.PririTix.Components
{
    public class Slot112Builder : MultiEngineGameStateMachineIocBuilder<Slot112BuilderModule>
    {
        public Slot112Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // The base list must be built first, because every later call edits it by naming
            // components it contains.
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<MegaWinComponent>()
                .RemoveComponent<BigWinComponent>();

            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // Each call places its first type after its second. From the second call on, the
            // anchor is the type placed by the call before it, so reordering these lines breaks
            // the chain. StartSlotPopupComponent alone hangs off PopupEventSenderComponent.
            Bootstrapper
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .InsertAfter<Slot112AnimReelEngineComponent, ReelsTouchAreaComponent>()
                .InsertAfter<Slot112TotalWinAnimationComponent, Slot112AnimReelEngineComponent>()
                .InsertAfter<InnerJackpotComponent, Slot112TotalWinAnimationComponent>()
                .InsertAfter<Slot112ScatterPayComponent, InnerJackpotComponent>()
                .InsertAfter<Slot112SilentReSpinComponent, Slot112ScatterPayComponent>()
                .InsertAfter<MultiEngineStickyIconsDrawOrderComponent, Slot112SilentReSpinComponent>()
                .InsertAfter<Slot112StickyIconComponent, MultiEngineStickyIconsDrawOrderComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, Slot112StickyIconComponent>()
                .InsertAfter<Slot112AutoSpinsFreeSpinsBgSoundComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<AdditionalFreeSpinsBgComponent, Slot112AutoSpinsFreeSpinsBgSoundComponent>()
                .InsertAfter<RandomSlotSoundsComponent, AdditionalFreeSpinsBgComponent>()
                .InsertAfter<Slot112ProgressPanelComponent, RandomSlotSoundsComponent>();

            // Needs Slot112ProgressPanelComponent, the last link of the chain above, to be in the
            // list already.
            Bootstrapper.MoveAnimationsAfter<Slot112ProgressPanelComponent>();

            Bootstrapper.RemoveComponent<BonusAnimationComponent>();

        }
    }
}
