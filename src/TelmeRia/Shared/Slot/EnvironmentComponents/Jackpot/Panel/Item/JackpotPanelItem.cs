using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item
{
    /// <summary>
    /// One jackpot of a machine's jackpot panel: the value it shows and counts towards, its win state
    /// after a spin and the scene nodes that show it.
    /// </summary>
    public class JackpotPanelItem
    {
        /// <summary>
        /// Jackpot state id, matched against the won jackpot and passed to the win popup.
        /// </summary>
        public int StateId;

        /// <summary>
        /// Value the panel counts towards.
        /// </summary>
        public double CurValue;

        /// <summary>
        /// Value shown now; counting runs from it to CurValue.
        /// </summary>
        public double PrevValue;

        /// <summary>
        /// The server's prize pool of this jackpot.
        /// </summary>
        public double PrizePool;

        /// <summary>
        /// Bet multiplier of the jackpot's value.
        /// </summary>
        public double Multiplier;

        public bool IsWin;

        /// <summary>
        /// Won on the spin before, so the next spin counts from the reset value.
        /// </summary>
        public bool IsAfterWin;

        public long WinAmount;

        /// <summary>
        /// Number of jackpot icons that made the win.
        /// </summary>
        public int IconsAmount;

        public GameComponent TextComponent;

        /// <summary>
        /// Every text node showing the value, where the panel has more than one.
        /// </summary>
        public GameComponent[] Texts;

        public GameComponent Video;

        public List<GameComponent> WinAnimations;

        public InterpolateIntervalAction<double> CountingAnimation;

        public LineCells CountingLine;
    }
}
