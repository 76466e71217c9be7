/*
 * Holds back the footer win message for big or mega wins, when those features are enabled, and
 * sends it later from Run instead. SendWinMessage calls CheckWinCondition, which stores the win
 * and free-spin amounts and sets the run flag; Run then sends a SlotEvents.Win with those amounts.
 * Any other win goes through the base sender at once.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotEventSenders;

namespace TelmeRia.Slot.Slot.Slot122
{
    using Core;

    internal class Slot122FooterEventSenderComponent : FooterEventSenderComponent, IRunnerComponent
    {
        private bool _isNeedRun;
        private long _winAmount;
        private double _freeSpinsAmount;

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            if (!CheckWinCondition(current))
            {
                base.SendWinMessage(current, previous);
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            if (_isNeedRun)
            {
                // Run leaves the flag set, so it is reset only by the next SendWinMessage.
                MachineEnvironment.EventAggregator.SendMessage( new SlotEvents.Win(_winAmount, _freeSpinsAmount));
            }
        }

        private bool CheckWinCondition(SpinResponse current)
        {
            bool isSpecialWin = MachineEnvironment.PluginFeatures.IsMegaWinEnabled && current.WinType.IsMegaWin();
            isSpecialWin |= MachineEnvironment.PluginFeatures.IsBigWinEnabled && current.WinType.IsBigWin();

            if (isSpecialWin)
            {
                _isNeedRun = true;
                _winAmount = current.WinAmount;
                _freeSpinsAmount = current.FreeSpinsAmount;
            }
            else
            {
                // Clearing the flag on an ordinary win keeps Run from sending amounts left over
                // from an earlier special win.
                _isNeedRun = false;
            }

            return _isNeedRun;
        }
    }
}
