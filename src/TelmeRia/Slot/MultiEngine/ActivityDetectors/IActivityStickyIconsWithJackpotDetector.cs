using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
   /// <summary>
   /// ExtraWin uses only first SpinStop of response, so we can`t to detect sticky jackpot icons 
   /// using IActivityStickyIconsDetector
   /// </summary>
   public interface IActivityStickyIconsWithJackpotDetector : IActivityEngineDetector
   {
      /// <summary>
      /// Index of a sticky jackpot icon added by the current response.
      /// </summary>
      int GetNewStickyJackpotIndex(SpinResponse current, SpinResponse previous);

      /// <summary>
      /// Index of the sticky jackpot icon from the previous response.
      /// </summary>
      int GetPreviousStickyJackpotIndex(SpinResponse previous);
   }
}
