/*
 * Drives FreeFallGameStateMachine with a server double that answers from a queue and counts
 * requests. A starting response with a win should keep requesting falls until a fall wins nothing,
 * and then the machine should end in Idle. A start with no win, or a win on a scatter, should send
 * no request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot57;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class FreeFallGameStateMachineTests
    {
        private class Server : ISpinRequestor<SpinResponse>
        {
            /// <summary>
            /// Dequeue throws on an empty queue, so any request beyond the queued answers fails the
            /// test.
            /// </summary>
            public readonly Queue<SpinResponse> Answers = new Queue<SpinResponse>();
            public int Requests;

            public Task<SpinResponse> DoRequest()
            {
                Requests++;
                return Task.FromResult(Answers.Dequeue());
            }
        }

        /// <summary>
        /// The win case is a single line over icons 0 to 2. FreeSpins is always set, so a missing
        /// value cannot be the thing that stops the machine.
        /// </summary>
        private static SpinResponse Response(bool win, bool scatter = false) => new SpinResponse
        {
            WinLines = win ? new List<Line> { new Line { LineIndex = 1, IconsIndexes = new List<int> { 0, 1, 2 } } } : new List<Line>(),
            IsScatter = scatter,
            FreeSpins = new FreeSpin()
        };

        [Fact]
        public void EachWinIsFollowedByItsFallUntilAFallWinsNothing()
        {
            var server = new Server();
            // The first fall wins again and the second wins nothing, so exactly two requests are
            // expected.
            server.Answers.Enqueue(Response(true));
            server.Answers.Enqueue(Response(false));
            var machine = new FreeFallGameStateMachine(new SlotsGame().FramePulse, server);
            machine.Initialize();

            // A start on a win (a restored collapse) falls at once, and so does the fall that wins again.
            machine.DoStart(Response(true));

            Assert.Equal(2, server.Requests);
            Assert.True(machine.ActiveStateIs(GameStateMachineStates.Idle));
        }

        [Fact]
        public void AStartWithoutAWinOrOnAScatterRequestsNothing()
        {
            // Both cases are run in one test, each with a new server and machine, so the request
            // count reflects only that start.
            foreach (var start in new[] { Response(false), Response(true, scatter: true) })
            {
                var server = new Server();
                var machine = new FreeFallGameStateMachine(new SlotsGame().FramePulse, server);
                machine.Initialize();

                machine.DoStart(start);

                Assert.Equal(0, server.Requests);
            }
        }
    }
}
