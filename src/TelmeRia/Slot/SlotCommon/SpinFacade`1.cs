using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The spin facade of a slot whose server answers with TSpinResult; the answer comes in a
    /// SpinGameResponse, whose spinResult the converter reads.
    /// </summary>
    public class SpinFacade<TSpinResult> : SpinFacade
        where TSpinResult : SpinResult
    {
        public SpinFacade(ISlotRequestFacade requestFacade, IGameService gameService, ResponseConverter responseConverter, ResponseWrapper responseWrapper)
            : base(requestFacade, gameService, responseConverter, responseWrapper)
        {
        }
    }
}
