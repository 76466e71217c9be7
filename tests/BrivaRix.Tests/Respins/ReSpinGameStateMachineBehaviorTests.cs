/*
 * Runs re-spin rounds on the generic game state machine through the respins adapter. Spin
 * responses are scripted in a queue and dequeued one per request. Machine gives the core
 * behaviour, the re-spin behaviour and, optionally, the free-spins overlap behaviour one shared
 * ResponseHolder. The tests then step the machine with DoSpin and Resume and check the active
 * state by name after each step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using Xunit;

namespace BrivaRix.Tests.Respins
{
    public class ReSpinGameStateMachineBehaviorTests
    {
        private class Requests : ISpinRequestor<SpinResponse>
        {
            public readonly Queue<SpinResponse> Responses = new Queue<SpinResponse>();

            /// <summary>
            /// Dequeue throws when the queue is empty, so a request beyond the scripted responses
            /// fails the test.
            /// </summary>
            public Task<SpinResponse> DoRequest() => Task.FromResult(Responses.Dequeue());
        }

        private static SpinResponse Response(int reSpinCount, int freeSpins = 0) =>
            new SpinResponse { ReSpinCount = reSpinCount, FreeSpins = new FreeSpin { Count = freeSpins } };

        private static RespinsGenericGameStateMachineAdapter<SpinResponse> Machine(Requests requests, bool overlap = false)
        {
            // The same holder instance goes to every behaviour and to the machine.
            var holder = new ResponseHolder<SpinResponse>();
            var behaviors = new List<IStateMachineBehavior>
            {
                new CoreGameStateMachineBehavior<SpinResponse>(requests, holder),
                new ReSpinGameStateMachineBehavior<SpinResponse>(holder)
            };
            // The overlap behaviour is added after the core and re-spin behaviours.
            if (overlap)
            {
                behaviors.Add(new RespinFreeSpinEndOverlapBehavior<SpinResponse>(holder));
            }

            return new RespinsGenericGameStateMachineAdapter<SpinResponse>(
                new GenericGameStateMachine<SpinResponse>(new SlotsGame().FramePulse, holder, behaviors));
        }

        [Fact]
        public void ARespinRoundRunsOnTheGenericMachineAsOnTheRespinsOne()
        {
            var requests = new Requests();
            // The first dequeued response, with ReSpinCount 2, is the spin that begins the
            // re-spins. The later responses with counts 1 and 0 are expected to enter the Respins
            // state twice before EndOfRespins.
            foreach (var count in new[] { 2, 1, 0 })
            {
                requests.Responses.Enqueue(Response(count));
            }
            var machine = Machine(requests);
            var respins = 0;
            machine.Respins.Entered += () => respins++;
            // The start response has no re-spins, so the machine begins without a re-spin round.
            machine.DoStart(Response(0));

            machine.DoSpin();
            Assert.True(machine.ActiveStateIs("BeginRespins"));

            machine.Resume();
            Assert.True(machine.ActiveStateIs("EndOfRespins"));
            Assert.Equal(2, respins);

            machine.Resume();
            Assert.True(machine.ActiveStateIs("Idle"));
        }

        [Fact]
        public void WithTheOverlapTheFreeSpinsEndingWithTheRespinsEndAfterThem()
        {
            var requests = new Requests();
            // The start response has 2 free spins, which puts the machine into FreeSpinRecovery.
            // The first request then starts a re-spin with 1 free spin left, and the second ends
            // both. The free spins must end only after EndOfRespins.
            requests.Responses.Enqueue(Response(1, 1));
            requests.Responses.Enqueue(Response(0, 0));
            var machine = Machine(requests, overlap: true);
            machine.DoStart(Response(0, 2));
            Assert.True(machine.ActiveStateIs("FreeSpinRecovery"));

            machine.Resume();
            Assert.True(machine.ActiveStateIs("BeginRespins"));

            machine.Resume();
            Assert.True(machine.ActiveStateIs("EndOfRespins"));

            machine.Resume();
            Assert.True(machine.ActiveStateIs("EndOfFreeSpins"));
        }
    }
}
