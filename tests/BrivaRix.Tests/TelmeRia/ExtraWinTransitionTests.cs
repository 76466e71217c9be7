/*
 * Checks that the stop-to-celebration transition fires only when the response's win type passes
 * the given predicate and the spin passes the regular-spin condition, built here from the
 * free-spin and respin checks.
 */
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.ExtraWin;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class ExtraWinTransitionTests
    {
        /// <summary>
        /// Builds a spin response event in which only the win type and the free-spin count vary.
        /// </summary>
        private static ResponseEvent<SpinResponse> Response(ExtraWinType winType, int freeSpins) =>
            new ResponseEvent<SpinResponse>(new SpinResponse { WinType = winType, FreeSpins = new FreeSpin { Count = freeSpins } });

        [Fact]
        public void AStopGoesToTheCelebrationOfItsWinTypeOnlyOnARegularSpin()
        {
            var regularSpin = new IsRegularSpin<SpinResponse>(new IsFreeSpins<SpinResponse>(), new IsReSpins<SpinResponse>());
            var toBigWin = new StopToExtraWin<SpinResponse>(new BaseState(), new ResponseHolder<SpinResponse>(), ExtraWinHelper.IsBigWin, regularSpin);

            Assert.True(toBigWin.EventTest(Response(ExtraWinType.BigWinAndDust, 0)));
            Assert.False(toBigWin.EventTest(Response(ExtraWinType.MegaWin, 0)));
            // A big win with 3 free spins fails the regular-spin condition, so the transition
            // stays off even though the win type would match.
            Assert.False(toBigWin.EventTest(Response(ExtraWinType.BigWin, 3)));
        }
    }
}
