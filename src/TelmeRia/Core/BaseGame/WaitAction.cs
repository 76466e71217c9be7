using Monosyne.Actions.Interval;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    ///     Class WaitAction.
    ///     Implements the <see cref="Monosyne.Actions.Interval.AbstractIntervalAction" />
    /// </summary>
    /// <seealso cref="Monosyne.Actions.Interval.AbstractIntervalAction" />
    public class WaitAction : AbstractIntervalAction
    {
        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="WaitAction" /> is skip.
        /// </summary>
        /// <value><c>true</c> if skip; otherwise, <c>false</c>.</value>
        public bool Skip { set; get; }

        /// <summary>
        ///     Updates the specified elapsedtime.
        /// </summary>
        /// <param name="elapsedtime">The elapsedtime.</param>
        /// <param name="lastupdatetime">The lastupdatetime.</param>
        /// <returns><c>true</c> if the wait is skipped, <c>false</c> otherwise</returns>
        protected override bool Update(float elapsedtime, float lastupdatetime) { return Skip; }
    }
}
