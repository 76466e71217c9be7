/*
 * Contract for the spin and stop footer. It wraps an ISlotFooter supplied through
 * PostConstruction, raises events for disposing, skip presses, big button enabling and control
 * enabling, and exposes flags for disposal, free spins, respins and auto spins. Setters cover
 * modes, bet, total bet, lines, win, balance and counters. ToIdleSpin, ToBusySpin, ToIdleStop,
 * ToBusyStop, ToSkip and DisableSkip move the button between its spin, stop and skip states.
 */
using System;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Footer
{
   public interface ISpinStopFooter
   {
      event Action Disposing;

      event Action OnSkipPressed;

      event Action<bool> OnBigButtonsEnableChanged;
      event Action<bool> ControlsEnabled;

      ISlotFooter SlotFooter { get; }
      bool IsDisposed { get; }
      bool IsFreeSpins { get; }
      bool IsReSpins { get; }
      bool IsAutoSpins { get; }

      /// <summary>
      /// Supplies the ISlotFooter after construction, in the same shape as
      /// IPostConstructionWithParameter&lt;ISlotFooter&gt;.
      /// </summary>
      void PostConstruction(ISlotFooter footer);

      void SetFooterOptions(FooterType footerType, bool isSpinButtonNarrow);

      void SetFreeSpinMode(bool enable);
      void SetPaysBothWaysEnable(bool enable, bool isNeedHide = false);

      void SetReSpinMode(bool enable);

      void SetAdditionalFreeSpinsMode(bool enable);

      void SetTotalWin(long totalWin);

      void SetInitMultiplierCount(int count);

      void SetAutoSpinMode(bool enable);

      void SetScatterMode(bool enable);

      void SetScatterInfo(string info);

      /// <summary>
      /// increasingFreeSpinMultiplier defaults to 1, so callers with no multiplier can leave it
      /// out.
      /// </summary>
      void SetFreeSpinsCounter(int counter, long totalFreeSpins, int increasingFreeSpinMultiplier = 1);

      void Dispose();

      void ToIdleSpin();

      void ToBusySpin();
      
      void ToIdleStop();

      void ToSkip();

      void DisableSkip();

      void ToBusyStop();

      void SetBet(long bet);

      void SetTotalBet(long totalBet);

      void SetLinesCount(long cnt);

      void SetWin(long win, long freeSpinsAmount = 0);

      void ResetWin();

      void SetBalance(long balance);

      void OnReelsAccelerate();

      /// <summary>
      /// Returns true if moving is allowed
      /// </summary>
      bool ShowInfoMessage(string eventName = "show");

      void MoveIndicator(Vector2D offset);

      void ShowChestButtonToolTip();

      void SetUpgradeButtonVisibility(bool isChestButtonEnable);

      void SetUpgradeButtonFreeSpinMode(bool isFreeSpin);
   }
}
