/*
 * A popup's scene object paired with a bool TaskCompletionSource for its show.
 */
using System.Threading.Tasks;
using Monosyne.Components;

namespace TelmeRia.Slot.Components.PopupsComponents
{
   public interface ISlotPopup
   {
      GameComponent SceneObject { get; }

      TaskCompletionSource<bool> ShowCompletionSource { get; }
   }
}
