/*
 * Runs the multiplier animation as a runner step of a spin, only when the response carries a
 * random multiplier above 1. The animation is created in `Load` and initialized in `Initialize`.
 * Once it finishes, the response is sent on to the random-multiplier promo component.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using PromoSlotComponentMessage = TelmeRia.Slot.Components.PromoSlotComponentMessage;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80MonkeyMultipliersAnimationComponent : SlotComponent, IRunnerComponent
    {
        private Slot80MonkeyMultipliersAnimation _animation;
        private readonly FooterComponent _footerComponent;

        public Slot80MonkeyMultipliersAnimationComponent(FooterComponent footerComponent)
        {
            _footerComponent = footerComponent;
        }

        public override void Load(SlotCommon.LoadContext context)
        {
            _animation = new Slot80MonkeyMultipliersAnimation(context, _footerComponent.Footer);
        }

        public override void Initialize()
        {
            _animation.Initialize(MachineEnvironment);
        }

        /// <summary>
        /// Holds the awaiter with `AddRef` until the animation ends, so the runner waits for it. A
        /// multiplier of 1 or less returns at once without touching the awaiter.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (CurrentResponse.RandomEventMultiplier <= 1)
            {
                return;
            }

            awaiter.AddRef();
            await _animation.StartAnimation(CurrentResponse);
            // The promo message is sent before `Release`, so it goes out while the runner is still
            // held.
            RunMultiplierTrigger();
            awaiter.Release();
        }

        private void RunMultiplierTrigger()
        {
            CommunicationComponentsManager.SendMessage("RandomMultiplierPromoComponent",
                new PromoSlotComponentMessage(CurrentResponse));
        }

        public override void Dispose()
        {
            _animation?.Dispose();
            base.Dispose();
        }
    }
}
