using System.Threading;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.Machines;
using Slots.Common.Slot;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.Slot.Slot83;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Slot112's silent re-spin request: Slot83's re-spin requestor, initialized with the machine's
    /// response wrapper, which keeps the answer.
    /// </summary>
    internal class Slot112ReSpinRequestor : Slot83RespinRequestor
    {
        public Slot112ReSpinRequestor(SlotFeatures pluginFeatures, ISlotRequestFacade requestFacade, IGameService gameService, GameInfo gameInfo,
            ResponseConverter responseConverter, CancellationTokenSource cancellationTokenSource)
            : base(pluginFeatures, requestFacade, gameService, gameInfo, responseConverter, cancellationTokenSource)
        {
        }
    }
}
