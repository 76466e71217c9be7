/*
 * Runs a fixed list of iteration processors strictly in the order they were passed, awaiting each
 * before starting the next. An exception from any one of them ends the run, so the processors
 * after it are skipped.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245FallenIconsCompositeIterationProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly ISlot245FallenIconsIterationProcessor[] _innerProcessors;

        public Slot245FallenIconsCompositeIterationProcessor(params ISlot245FallenIconsIterationProcessor[] innerProcessors)
        {
            _innerProcessors = innerProcessors;
        }

        public async Task ProcessAsync(Slot245FallenIconsItemModel iteration, CancellationToken token)
        {
            foreach (var processor in _innerProcessors)
            {
                // Checked before every processor, so a cancelled token stops the chain before the
                // next step starts.
                token.ThrowIfCancellationRequested();
                await processor.ProcessAsync(iteration, token);
            }
        }
    }
}
