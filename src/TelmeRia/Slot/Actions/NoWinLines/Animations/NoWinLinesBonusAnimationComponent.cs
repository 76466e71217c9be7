using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.Actions.NoWinLines.Animations
{
    /// <summary>
    /// The bonus win on a slot that draws no pay lines. It is shown as on any slot: BonusLineAction
    /// frames only the bonus icons by their symbol bound lines and draws no pay line.
    /// </summary>
    public class NoWinLinesBonusAnimationComponent : BonusAnimationComponent
    {
    }
}
