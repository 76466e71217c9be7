/*
 * Checks that StateMachineStartBonusComponent turns a restored bonus into a minigame start and
 * that the game state machine then returns to idle. The test builds a response wrapper from a
 * start game response whose last spin chose room 3, a bet manager with 20 lines, and a
 * GameStateMachine whose spin requestor throws, so any attempt to spin fails the test.
 * MinigameHost stands in for the minigame: on OnBonus it keeps the start parameters and releases
 * the awaiter. The component is wired in the order SetGameEnvironment, InitializeStateMachine,
 * Load, Initialize before DoStart runs the bonus response.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Slots.Common;
using Slots.Common.Machines;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using MachineModel = Slots.Common.API.Model.Machine;

#pragma warning disable CS0618 // LoadContext, MachineEnvironment and the old responses are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.StartBonus
{
    public class StartBonusComponentTests
    {
        /// <summary>
        /// Slot id storage stub that always reports being in a slot.
        /// </summary>
        private class SlotId : ICurrentSlotIdStorage
        {
            public int CurrentSlotId { get; set; } = 4242;
            public bool IsInSlot => true;
        }

        /// <summary>
        /// Spin requestor that throws, so the test fails if the state machine asks for a spin.
        /// </summary>
        private class NoRequests : ISpinRequestor<SpinResponse>
        {
            public System.Threading.Tasks.Task<SpinResponse> DoRequest() => throw new InvalidOperationException("no spin in this test");
        }

        /// <summary>
        /// Plays the minigame host: it keeps the parameters and ends the minigame at once.
        /// </summary>
        private class MinigameHost : IListener<SlotEvents.OnBonus>
        {
            public readonly List<MinigameStartParams> Started = new List<MinigameStartParams>();

            /// <summary>
            /// The assertions follow DoStart directly, so the awaiter is released here and not
            /// later.
            /// </summary>
            public void Handle(SlotEvents.OnBonus message)
            {
                Started.Add(message.StartParams);
                message.Awaiter.Release();
            }
        }

        [Fact]
        public void ARestoredBonusPlaysTheChosenRoomAndTheMachineGoesOnToIdle()
        {
            var events = new EventAggregator();
            var host = new MinigameHost();
            events.AddListener(host);
            var wrapper = new ResponseWrapper(false);
            // bonusChoosenRoom 3 is what the minigame is expected to receive as StartRound.
            wrapper.ParseResponse(new MachineModel.StartGameResponse { lastSpinResult = new MachineModel.SpinResult { bonusChoosenRoom = 3 } });
            var game = new SlotsGame();
            // GameInfo(77) is where the asserted SubGameId 77 comes from. The same aggregator is
            // passed so that the component's OnBonus reaches the host.
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), wrapper, game,
                null, null, null, null, null, null, new GameInfo(77), null, null, null, null, new CancellationTokenSource(), events, null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, null, null);
            // The bet manager supplies the line count: PostConstruction with LinesCount 20 is
            // where the asserted 20 comes from.
            var bets = new StaticLinesBetManager(new SlotId(), new TestGameSession { CurrentLevel = 1 }, events);
            bets.PostConstruction(new StartGameResponse
            {
                LinesCount = 20,
                GameFeatures = new List<GameFeatureModel> { new GameFeatureModel { Id = 1, Value = 100, Type = GameFeatureType.Bet } }
            });
            environment.BetManager = bets;
            // The state machine runs on the game's frame pulse and uses NoRequests for spins.
            var stateMachine = new GameStateMachine<SpinResponse>(game.FramePulse, new NoRequests());
            stateMachine.Initialize();
            environment.AbstractGameStateMachine = stateMachine;

            var component = new StateMachineStartBonusComponent(false);
            component.SetGameEnvironment(environment);
            component.InitializeStateMachine();
            component.Load(context);
            component.Initialize();
            // A bonus response with a free spin block starts the bonus flow.
            stateMachine.DoStart(new SpinResponse { IsBonus = true, FreeSpins = new FreeSpin() });

            var started = Assert.Single(host.Started);
            Assert.True(started.IsRestored);
            Assert.Equal(3, started.StartRound);
            Assert.Equal(77, started.SubGameId);
            Assert.Equal(20, started.LinesCount);
            // After the host releases the awaiter, the machine is expected to have reached Idle.
            Assert.True(stateMachine.ActiveStateIs(GameStateMachineStates.Idle));
        }
    }
}
