/*
 * Plays a chain of bonus rounds in turn and sums their wins into one result. Each round's
 * processor comes from the factory and is started, processed once and ended. When a result says
 * another bonus follows, the shared startParams gets the next bonus id, a new processor is queued,
 * and the spin-again popup is awaited before the loop takes that processor. The free-spin count
 * returned comes from the last round only, while win amounts are added across rounds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Tools;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Events.Jackpot;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using Slots.Common.Console;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using Slots.Common.Slot.Model;
using Slots.Common;
using static TelmeRia.BonusLevelResponseExtensions;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221InGameBonusController : InGameBonusControllerBase<Slot221BonusResult>
    {
        private readonly IInGameProcessorFactory<object, Slot221BonusItemResult> _factory;
        private readonly Slot221SpinAgainPopupController _popupController;

        public Slot221InGameBonusController(
            IInGameProcessorFactory<object, Slot221BonusItemResult> factory, 
            Slot221SpinAgainPopupController popupController)
        {
            _factory = factory;
            _popupController = popupController;
        }

        public override async Task<Slot221BonusResult> ProcessBonusAsync(MinigameStartParams startParams)
        {
            var freeSpinsCount = 0;
            var winAmount = 0L;
            // The queue never holds more than one waiting processor, because each round adds at
            // most one successor.
            var processors = new Queue<IInGameBonusProcessor<object, Slot221BonusItemResult>>();
            processors.Enqueue(_factory.Create(startParams));
            
            while (processors.Count > 0)
            {
                var processor = processors.Dequeue();
            
                await processor.StartAsync();
                // A single call covers the whole round; the processor loops spin by spin until its
                // last response and returns the totals.
                var result = await processor.ProcessNextAsync(null);
                await processor.EndAsync();
                                                                                            
                winAmount += result.WinAmount;
                // Overwritten, not summed: a chain of rounds reporting 5 and then 3 free spins
                // returns 3.
                freeSpinsCount = result.FreeSpinsCount;
                
                if (result.IsNextBonusAvailable)
                {
                    // The same startParams object is changed in place before the factory call, so
                    // the next processor is built for the new bonus id.
                    startParams.StartRound = result.NextBonusId;
                    processors.Enqueue(_factory.Create(startParams));
                    await _popupController.ShowPopupAsync();   
                }
            }

            return new Slot221BonusResult(winAmount, freeSpinsCount);
        }
    }
}
