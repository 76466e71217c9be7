/*
 * Game entry point for this slot. Its response wrapper is built with a fixed false argument. Its
 * start-game request passes the last spin result through Slot159Helper, the same helper the spin
 * request uses, so restored spins and live spins are rewritten alike.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot159
{
    using Slots.Common.Network.ApiRequests;

    public class Slot159GraphicsSlotGame : GraphicsSlotGame
    {
        public Slot159GraphicsSlotGame(GraphicsSlotGameParams slotGameParams) : base(slotGameParams)
        {
        }

        protected override ResponseWrapper GetResponseWrapper(bool isAutoSpinEnabled)
        {
            return new ResponseWrapper(false);
        }

        protected override async Task<StartGameResponse> DoStartGameRequestAsync(Task endLoad, CancellationToken cancellationToken, Action<Slots.Common.API.Model.Machine.StartGameResponse> responsePostProcess = null)
        {
            return await base.DoStartGameRequestAsync(endLoad, cancellationToken, response =>
            {
                // This callback is the one handed to the base start-game request, and it runs on
                // the response's lastSpinResult.
                Slot159Helper.ChangeSpinResult(response.lastSpinResult);
            });
        }
    }
}
