namespace TelmeRia.Slot.ExtraWinsComponents
{
   /// <summary>
   /// Blocker to control "Bug Mega Win" appearing
   /// </summary>
   public interface IBigMegaWinLocker
   {

      /// <summary>
      /// if "Big Mega Win" appear during free spins, it should be show after close free spins 
      /// "Big Mega Win" is hight quality popup and has the same level with "Free Spins"
      /// </summary>
      bool IsLockBigMegaWin { get; }
   }
}
