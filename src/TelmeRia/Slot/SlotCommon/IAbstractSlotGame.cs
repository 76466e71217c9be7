
/*
 * Initializes a slot game either synchronously or as a cancellable task.
 */
namespace TelmeRia.Slot.SlotCommon
{
   public interface IAbstractSlotGame
   {
      void Initialize();

      System.Threading.Tasks.Task InitializeAsync(System.Threading.CancellationToken cancellationToken);
   }

}
