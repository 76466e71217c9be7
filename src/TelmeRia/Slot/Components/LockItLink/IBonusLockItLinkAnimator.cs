/*
 * Lock-it-link animator that also exposes a bonus condition, covariant in its type.
 */
namespace TelmeRia.Slot.Components.LockItLink
{
   public interface IBonusLockItLinkAnimator<out TBonusCondition> : ILockItLinkAnimator
   {
      TBonusCondition BonusCondition { get; }
   }
}
