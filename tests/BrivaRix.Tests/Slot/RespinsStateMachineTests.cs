/*
 * Drives a respins state machine with a queue of canned spin responses. The respins must keep
 * requesting on their own while the respin count falls, stop in EndOfRespins and return to Idle on
 * resume. A start response that is already inside a respin round is recovered instead.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class RespinsStateMachineTests
    {
        private class Requests : ISpinRequestor<SpinResponse>
        {
            public readonly Queue<SpinResponse> Responses = new Queue<SpinResponse>();

            /// <summary>
            /// Task.FromResult returns a finished task, and Dequeue on an empty queue throws, so
            /// any request beyond the queued responses fails the test.
            /// </summary>
            public Task<SpinResponse> DoRequest() => Task.FromResult(Responses.Dequeue());
        }

        private static SpinResponse Response(int reSpinCount, int freeSpins = 0) =>
            new SpinResponse { ReSpinCount = reSpinCount, FreeSpins = new FreeSpin { Count = freeSpins } };

        private static RespinsStateMachine<SpinResponse> Machine(Requests requests)
        {
            var machine = new RespinsStateMachine<SpinResponse>(new SlotsGame().FramePulse, requests);
            machine.Initialize();
            return machine;
        }

        [Fact]
        public void TheRespinsRunOnTheirOwnWhileTheCountGoesDownAndEndInIdle()
        {
            var requests = new Requests();
            foreach (var count in new[] { 3, 2, 1, 0 })
            {
                requests.Responses.Enqueue(Response(count));
            }
            var machine = Machine(requests);
            var respins = 0;
            machine.Respins.Entered += () => respins++;
            // A start with no respins leaves the machine ready to spin.
            machine.DoStart(Response(0));

            machine.DoSpin();
            // The spin takes the response with count 3, so the machine begins respins.
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.BeginRespins));

            machine.Resume();
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.EndOfRespins));
            // The respins take the responses with counts 2, 1 and 0, which is three entries and
            // empties the queue.
            Assert.Equal(3, respins);
            Assert.Empty(requests.Responses);

            machine.Resume();
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.Idle));
        }

        [Fact]
        public void AStartInARespinRoundIsRecoveredAndPlaysItsRespins()
        {
            var requests = new Requests();
            requests.Responses.Enqueue(Response(1));
            requests.Responses.Enqueue(Response(0));
            var machine = Machine(requests);

            // A start with count 2 goes to recovery, and the two queued responses, 1 and 0, are
            // the respins it then plays.
            machine.DoStart(Response(2));
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.RespinsRecovery));

            machine.Resume();
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.EndOfRespins));
            Assert.Empty(requests.Responses);
        }
    }
}
