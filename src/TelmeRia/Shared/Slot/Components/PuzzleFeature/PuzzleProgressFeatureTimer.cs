using System;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// The puzzle feature's timer: its countdowns (the map popup's, the domino board's) run to
    /// StartDateTime. No response or message of the parts carries that date, so it stays unset (in the
    /// past) and the countdowns show zero.
    /// </summary>
    public class PuzzleProgressFeatureTimer
    {
        public PuzzleProgressFeatureTimer(IGameStateMachine<SpinResponse> gameStateMachine, IEventAggregator eventAggregator)
        {
        }

        public DateTime StartDateTime { get; private set; }
    }
}
