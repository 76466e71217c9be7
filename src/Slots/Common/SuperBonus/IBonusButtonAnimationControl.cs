using System.Threading;
using System.Threading.Tasks;

namespace Slots.Common.SuperBonus
{
    /// <summary>
    /// A footer bonus button that plays an animation to draw the player to it.
    /// </summary>
    public interface IBonusButtonAnimationControl
    {
        Task ShowBonusButtonAnimationAsync(CancellationToken cancellationToken);

        /// <summary>Puts the button back to its look before the animation.</summary>
        void ResetAnimationState();
    }
}
