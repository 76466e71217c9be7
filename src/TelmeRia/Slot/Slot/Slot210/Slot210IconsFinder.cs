/*
 * Treats a spin as having no win lines to find whenever the current or previous response still has
 * free spins, on top of the base rule.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210IconsFinder : Slot134IconsInWinLinesFinder
    {
        protected override bool IsNoWin => base.IsNoWin || Response.CurrentFreeSpins > 0 || PreviousResponse?.CurrentFreeSpins > 0;
        protected SpinResponse PreviousResponse => _gameStateMachine.MakeRequest.PreviousResponse;
    }
}
