/*
 * Passes every event, property and method of ISpinStopFooter on to the SpinStopFooter that
 * MachineEnvironment.Footer returns when it is accessed, and adds no behaviour of its own. The
 * footer is looked up again on every access, so later calls reach a footer that was replaced in
 * the environment. The class itself keeps no state.
 */
using System;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's footer as ISpinStopFooter: every member goes to the footer the environment holds
    /// when it is used.
    /// </summary>
    public class SpinStopFooterDecoratorComponent : EnvironmentComponent, ISpinStopFooter
    {
        /// <summary>
        /// This is read on every access and never cached. Any member used while the environment
        /// holds no footer throws a NullReferenceException.
        /// </summary>
        private SpinStopFooter Footer => MachineEnvironment.Footer;

        /// <summary>
        /// Handlers are added to and removed from whichever footer is current at that moment. If
        /// the environment swaps its footer in between, the remove goes to the new footer and the
        /// handler stays on the old one, so handlers should be removed before the footer changes.
        /// </summary>
        public event Action Disposing { add => Footer.Disposing += value; remove => Footer.Disposing -= value; }
        public event Action OnSkipPressed { add => Footer.OnSkipPressed += value; remove => Footer.OnSkipPressed -= value; }
        public event Action<bool> OnBigButtonsEnableChanged { add => Footer.OnBigButtonsEnableChanged += value; remove => Footer.OnBigButtonsEnableChanged -= value; }
        public event Action<bool> ControlsEnabled { add => Footer.ControlsEnabled += value; remove => Footer.ControlsEnabled -= value; }

        public ISlotFooter SlotFooter => Footer.SlotFooter;
        public bool IsDisposed => Footer.IsDisposed;
        public bool IsFreeSpins => Footer.IsFreeSpins;
        public bool IsReSpins => Footer.IsReSpins;
        public bool IsAutoSpins => Footer.IsAutoSpins;

        public void PostConstruction(ISlotFooter footer) => Footer.PostConstruction(footer);
        public void SetFooterOptions(FooterType footerType, bool isSpinButtonNarrow) => Footer.SetFooterOptions(footerType, isSpinButtonNarrow);
        public void SetFreeSpinMode(bool enable) => Footer.SetFreeSpinMode(enable);
        public void SetPaysBothWaysEnable(bool enable, bool isNeedHide = false) => Footer.SetPaysBothWaysEnable(enable, isNeedHide);
        public void SetReSpinMode(bool enable) => Footer.SetReSpinMode(enable);
        public void SetAdditionalFreeSpinsMode(bool enable) => Footer.SetAdditionalFreeSpinsMode(enable);
        public void SetTotalWin(long totalWin) => Footer.SetTotalWin(totalWin);
        public void SetInitMultiplierCount(int count) => Footer.SetInitMultiplierCount(count);
        public void SetAutoSpinMode(bool enable) => Footer.SetAutoSpinMode(enable);
        public void SetScatterMode(bool enable) => Footer.SetScatterMode(enable);
        public void SetScatterInfo(string info) => Footer.SetScatterInfo(info);
        /// <summary>
        /// When the caller omits the multiplier it is 1; all three values reach the footer
        /// unchanged.
        /// </summary>
        public void SetFreeSpinsCounter(int counter, long totalFreeSpins, int increasingFreeSpinMultiplier = 1) => Footer.SetFreeSpinsCounter(counter, totalFreeSpins, increasingFreeSpinMultiplier);
        /// <summary>
        /// This is an explicit implementation, reachable only through an ISpinStopFooter reference.
        /// It disposes the environment's footer, not this component.
        /// </summary>
        void ISpinStopFooter.Dispose() => Footer.Dispose();
        public void ToIdleSpin() => Footer.ToIdleSpin();
        public void ToBusySpin() => Footer.ToBusySpin();
        public void ToIdleStop() => Footer.ToIdleStop();
        public void ToSkip() => Footer.ToSkip();
        public void DisableSkip() => Footer.DisableSkip();
        public void ToBusyStop() => Footer.ToBusyStop();
        public void SetBet(long bet) => Footer.SetBet(bet);
        public void SetTotalBet(long totalBet) => Footer.SetTotalBet(totalBet);
        public void SetLinesCount(long cnt) => Footer.SetLinesCount(cnt);
        /// <summary>
        /// When the caller passes only the win, freeSpinsAmount is 0.
        /// </summary>
        public void SetWin(long win, long freeSpinsAmount = 0) => Footer.SetWin(win, freeSpinsAmount);
        public void ResetWin() => Footer.ResetWin();
        public void SetBalance(long balance) => Footer.SetBalance(balance);
        public void OnReelsAccelerate() => Footer.OnReelsAccelerate();
        /// <summary>
        /// Returns whatever the footer returns. The event name is "show" when none is given.
        /// </summary>
        public bool ShowInfoMessage(string eventName = "show") => Footer.ShowInfoMessage(eventName);
        public void MoveIndicator(Vector2D offset) => Footer.MoveIndicator(offset);
        public void ShowChestButtonToolTip() => Footer.ShowChestButtonToolTip();
        public void SetUpgradeButtonVisibility(bool isChestButtonEnable) => Footer.SetUpgradeButtonVisibility(isChestButtonEnable);
        public void SetUpgradeButtonFreeSpinMode(bool isFreeSpin) => Footer.SetUpgradeButtonFreeSpinMode(isFreeSpin);
    }
}
