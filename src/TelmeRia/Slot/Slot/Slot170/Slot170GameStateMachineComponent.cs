/*
 * After each spin request, asks the jackpot helper whether a fake hit is needed. If it is, the
 * code puts a quick-hit icon at a fixed position into the response's sticky indexes and visible
 * reels before the response is passed on.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot170.Jackpot;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170GameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        readonly Slot170JackpotTokenListenerHelper _jackpotTokenListenerHelper;

        public Slot170GameStateMachineComponent(Slot170JackpotTokenListenerHelper jackpotTokenListenerHelper) : base(Slot170Constants.AnimEngineIndex)
        {
            _jackpotTokenListenerHelper = jackpotTokenListenerHelper;
        }

        /// <summary>
        /// A null result skips the helper and the update and is returned as is. Otherwise
        /// UpdateOnResponseReceived gets the response with any injected icon already in it.
        /// </summary>
        public override async Task<SpinResponse> DoRequest()
        {
            var result = await base.DoRequest();

            if (result != null)
            {
                bool needAddFakeHit = await _jackpotTokenListenerHelper.TrySaveJackpotPrizeAsync(result, MachineEnvironment.EventAggregator);

                if (needAddFakeHit)
                {
                    AddFakeRapidPinkToStickyIndexes(result);
                }

                UpdateOnResponseReceived(result);
            }

            return result;
        }

        void AddFakeRapidPinkToStickyIndexes(SpinResponse response)
        {
            response.StickyIndexes.Add(Slot170Constants.FakeRapidPinkPosition);
            int line = Slot170Constants.FakeRapidPinkPosition / MachineEnvironment.ReelConfig.ReelCount;
            int reel = Slot170Constants.FakeRapidPinkPosition % MachineEnvironment.ReelConfig.ReelCount;
            response.ViewReels[reel][line] = Slot170Constants.QuickHitIconId;
        }
    }
}
