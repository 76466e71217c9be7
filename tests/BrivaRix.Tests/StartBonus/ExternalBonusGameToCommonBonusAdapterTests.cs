/*
 * Runs ExternalBonusGameToCommonBonusAdapter on a spin response that has turned into a bonus, with
 * BonusHost answering the OnBonus event at once. The bonus must start with the response's bonus
 * number as its round, the slot id and the bet manager's line count. It must finish with that
 * bonus id and clear the response's bonus flag.
 */
using System.Collections.Generic;
using System.Threading;
using Slots.Common;
using Slots.Common.Machines;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.ExternalBonusGame;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // Awaiter is obsolete in the parts, and still what the common bonus runs on.

namespace BrivaRix.Tests.StartBonus
{
    public class ExternalBonusGameToCommonBonusAdapterTests
    {
        private class SlotId : ICurrentSlotIdStorage
        {
            /// <summary>
            /// 261 matches the GameInfo given to the adapter, and is the sub game id expected in
            /// the start parameters.
            /// </summary>
            public int CurrentSlotId { get; set; } = 261;
            public bool IsInSlot => true;
        }

        /// <summary>
        /// Plays the bonus host: it keeps the parameters and ends the bonus at once, completed.
        /// </summary>
        private class BonusHost : IListener<SlotEvents.OnBonus>, IListener<SlotEvents.BonusFinished>
        {
            public readonly List<MinigameStartParams> Started = new List<MinigameStartParams>();
            public readonly List<int> Finished = new List<int>();

            /// <summary>
            /// Sets the awaiter's result to true and releases it while the event is still being
            /// handled, so the adapter never has to wait.
            /// </summary>
            public void Handle(SlotEvents.OnBonus message)
            {
                Started.Add(message.StartParams);
                ((Awaiter<bool>)message.Awaiter).Result = true;
                message.Awaiter.Release();
            }

            public void Handle(SlotEvents.BonusFinished message) => Finished.Add(message.BonusId);
        }

        [Fact]
        public void ARestoredExternalBonusPlaysItsBonusNumberAsACommonBonusAndIsNoLongerABonusOnceCompleted()
        {
            var events = new EventAggregator();
            var host = new BonusHost();
            events.AddListener(host);
            // PostConstruction gives the bet manager 20 lines and one bet feature, and the line
            // count is expected to reach the bonus's start parameters.
            var bets = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentLevel = 1 }, events);
            bets.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel> { new GameFeatureModel { Id = 1, Value = 100, Type = GameFeatureType.Bet } }
            });
            var holder = new ResponseHolder<SpinResponse>();
            var response = new SpinResponse { IsBonus = true, BonusNumber = 7 };
            holder.PushResponse(response);

            var work = new ExternalBonusGameToCommonBonusAdapter<SpinResponse>(holder, events, new GameInfo(261), bets, null,
                new DefaultGraphicsSlotParams(), true).DoWorkAsync(CancellationToken.None);

            // The awaiter was released inside the event, so the work is expected to be already
            // complete without awaiting.
            Assert.True(work.IsCompletedSuccessfully);
            var started = Assert.Single(host.Started);
            // Expected: restored, round 7 from BonusNumber, sub game 261 and 20 lines.
            Assert.Equal((true, 7, 261, 20), (started.IsRestored, started.StartRound, started.SubGameId, started.LinesCount));
            Assert.Equal(new[] { 7 }, host.Finished);
            // Once the bonus completes, the response no longer counts as a bonus.
            Assert.False(response.IsBonus);
        }
    }
}
