/*
 * Holds the latest start-game and spin responses for a slot and works out which spin mode is
 * current: respins, free spins or ordinary. Each ParseResponse overload stores the incoming
 * responses and then recomputes CurrentSpinsState from the legacy SpinResult.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Models;
using Slots.Common.API.Model.Machine;
using System;
using StartGameResponse = Slots.Common.API.Model.Machine.StartGameResponse;

namespace TelmeRia.Slot
{
    public class ResponseWrapper
    {
        [Obsolete("Please don't use this property use REStartGameResponse")]
        public StartGameResponse GameResponse { get; private set; }

        [Obsolete("Please don't use this property, this is technical property")]
        public SpinGameResponse SpinGameResponse { get; private set; }
        
        public TelmeRia.Core.ReelNetAPI.StartGameResponse REStartGameResponse { get; set; }

        public bool AutoSpinEnabled { get; }

        /// <summary>
        /// The public setter lets other code change the mode between parses; the next ParseResponse
        /// replaces it.
        /// </summary>
        public SpinsState CurrentSpinsState { get; set; }

        [Obsolete("Please don't use this property use SpinResponse")]
        public SpinResult SpinResult { get; private set; }

        public SpinResponse CurrentResponse { get; private set; }

        /// <summary>
        /// Until the first spin is parsed this falls back to the start response's SpinResponse; if
        /// REStartGameResponse is also unset, the access throws NullReferenceException.
        /// </summary>
        public SpinResponse LastResponse => CurrentResponse ?? REStartGameResponse.SpinResponse;

        public ResponseWrapper(bool isAutoSpinEnabled)
        {
            AutoSpinEnabled = isAutoSpinEnabled;
        }

        [Obsolete("Don't use this in any slot logic. Its deprecated")]
        public void ParseResponse(StartGameResponse response)
        {
            GameResponse = response;
            UpdateForFreeSpins(response.lastSpinResult);
        }

        public void ParseResponse(SpinGameResponse spinGameResponse, SpinResponse spinResponse)
        {
            SpinResult = spinGameResponse.spinResult;
            SpinGameResponse = spinGameResponse;
            // Both forms of the spin are stored in the same call, so SpinResult and
            // CurrentResponse describe the same spin.
            CurrentResponse = spinResponse;
            UpdateForFreeSpins(spinGameResponse.spinResult);
        }

        private void UpdateForFreeSpins(SpinResult response)
        {
            // Respins take priority: reSpinCount 1 with freeSpins 5 still gives ReSpins; FreeSpins
            // applies only when reSpinCount is zero or less, and Ordinary when both are.
            if (response.reSpinCount > 0)
            {
                CurrentSpinsState = SpinsState.ReSpins;
            }
            else if (response.freeSpins > 0)
            {
                CurrentSpinsState = SpinsState.FreeSpins;
            }
            else
            {
                CurrentSpinsState = SpinsState.Ordinary;
            }
        }
    }
}
