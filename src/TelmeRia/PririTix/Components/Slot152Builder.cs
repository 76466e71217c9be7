/*
 * Builds Slot152 by reusing the Slot119 build unchanged and then applying four list edits: a
 * default multi-engine reel engine, the Slot152 jackpot in place of Slot119's, a puzzle panel and
 * a reordered footer sender.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119.Jackpot;
using TelmeRia.Slot.Slot.Slot152;

namespace TelmeRia.PririTix.Components
{
    public class Slot152Builder : Slot119Builder<TelmeRia.Slot.BootstrapperModules.Slot152BuilderModule>
    {
        public Slot152Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the Slot119 jackpot, the tooltip and the event senders exist to be
            // replaced or used as anchors.
            base.AddComponentsInternal();
            Bootstrapper
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .ReplaceComponent<Slot119JackpotComponent, Slot152JackpotComponent>()
                .InsertAfter<PuzzleProgressPanelComponent, InfoTooltipComponent>()
                .MoveAfter<FooterEventSenderComponent, PopupEventSenderComponent>();
        }
    }
}
